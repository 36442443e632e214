/*
 * A buff for any ability id whose timeLeft is restored from _secondsLeft on every update, with
 * updateEffect setting _secondsLeft from the effect's Seconds. When _attackSpeedMul is nonzero,
 * Use and OnTerminate both ask the unit to recompute its attack speed.
 */
using taltalia.model;

using UnityEngine;

using taltalia.abilities;

public class GenericHeroAbilityEffect : BaseUnitBufEffect
{
    int _abilityId;
    float _secondsLeft;

    public GenericHeroAbilityEffect(int abilityId, DynamicUnit unit, float attackSpeedMul = 0)
        : base(0, unit)
    {
        _abilityId = abilityId;
        _attackSpeedMul = attackSpeedMul;
        // Ten seconds applies until updateEffect supplies a value.
        _secondsLeft = 10f;
        timeLeft = 10f;
    }

    public override ConcreteBufType type
    {
        get { return ConcreteBufType.GenericHeroAbility; }
    }

    public override int abilityId
    {
        get
        {
            return _abilityId;
        }
    }

    public override void BufUpdate()
    {
        timeLeft = _secondsLeft;
    }

    public override void updateEffect(SharedAbilityEffect effect)
    {
        // Seconds of -1 becomes 1000, e.g. -1 gives _secondsLeft 1000, while 5 stays 5.
        int sec = effect.Seconds == -1 ? 1000 : effect.Seconds;
        _secondsLeft = sec;
    }

    public override void Use()
    {
        base.Use();
        // Zero means the buff leaves attack speed alone, so recomputation is skipped.
        if (_attackSpeedMul != 0)
            unit.updateAttackSpeed();
    }

    public override void OnTerminate()
    {
        if (_attackSpeedMul != 0)
            unit.updateAttackSpeed();
    }
}

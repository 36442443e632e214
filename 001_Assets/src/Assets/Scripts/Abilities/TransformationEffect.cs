/*
 * Transformation buff that implements IUnitBufEffect directly. The constructor saves the owner's
 * attack distance and attack type, and parents a copy of the given prefab one unit above the
 * owner. It then hands that copy to SetTransformation with the duration and sets the attack
 * distance to 1. Terminate removes the transformation and restores both saved values, while Use,
 * Unuse, OnTerminate and updateEffect do nothing.
 */
using UnityEngine;

internal class TransformationEffect : IUnitBufEffect {

    float _duration, _attackSpeedMul;
    DynamicUnit _owner;
    readonly public TransformationKind kind;

    float _savedAttackDistance;
    taltalia.enums.AttackType _savedAttackType;

    public TransformationEffect(TransformationKind kind, GameObject TrPrefab, float duration, DynamicUnit unit) {

        // duration, kind and _owner must all be set before construct, because construct reads all
        // three.
        this.duration = duration;
        this.kind = kind;
        _owner = unit;

        construct(TrPrefab);
    }

    public float timeLeft {
        get;
        set;
    }

    public float duration {
        get {
            return _duration;
        }
        set {
            // timeLeft and duration are set together, so assigning a new duration restarts the
            // countdown from the full value.
            timeLeft = _duration = value;
        }
    }

    public float attackSpeedMul {
        get {
            return _attackSpeedMul;
        }
        set {
            _attackSpeedMul = value;
        }
    }

    public bool isHighPriorityBuf {
        get {
            return false;
        }
    }

    public ConcreteBufType type {
        get {
            return ConcreteBufType.Trasformation;
        }
    }

    public virtual int abilityId {
        get {
            return (int)AbilityID.transformation;
        }
    }

    void construct(GameObject TrPrefab) {
        Debug.Log("CONSTRUCT");
        _savedAttackDistance = _owner.UnitAttackDistance;
        _savedAttackType = _owner.attackType;

        var tempEffect = Object.Instantiate(TrPrefab);
        tempEffect.transform.SetParent(_owner.transform);
        tempEffect.transform.localPosition = Vector3.up;
        _owner.SetTransformation(kind, tempEffect, _duration);
        // The attack distance stays at 1 until Terminate puts back the value saved above.
        _owner.UnitAttackDistance = 1;
    }

    public void BufUpdate() {
        // can't update this effect
    }

    public void Terminate() {
        Debug.Log("REMOVE EFFECT");
        _owner.DeleteTransformation();
        _owner.UnitAttackDistance = _savedAttackDistance;
        _owner.attackType = _savedAttackType;
    }

    // Terminate itself gives the unit back its form
    public void OnTerminate() {
    }

    public void Unuse() {
    }

    public void Use() {
    }

    public virtual void updateEffect(taltalia.abilities.SharedAbilityEffect effect) {
    }
}

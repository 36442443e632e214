/*
 * Shows and updates a hero's passive ranged-defence stacks as a prefab of socks attached to the
 * hero. On initialization it builds a SocksView, asks for the ability unless the unit is in
 * passive mode, and chooses custom effect instantiation. setupAbility and OnExecution both read
 * the stack count from the first target's effect and hand it to SocksView; setupAbility also adds
 * the generic effect if the hero lacks it.
 */
using taltalia.abilities.events;
using customCollection;
using UnityEngine;

public class HeroRangedDefenceAbility : HeroPasiveAbility
{
    [SerializeField] protected GameObject[] _abilityPrefabs;

   
    int _socsLeft;
    SocksView _socksManager;
   
  
	public HeroRangedDefenceAbility(): base()
    {

    }

    
    public override int GetAbilityID()
    {
        return 62;
    }

    public override void copyFrom(HeroAbility src, Hero hero)
    {
        HeroRangedDefenceAbility td = src as HeroRangedDefenceAbility;
        
        // The prefab is picked by hero kind counting from one: kind 1 takes index 0, kind 2 takes
        // index 1.
        abilityPrefab = td._abilityPrefabs[(int)hero.kind-1];
    }

    protected override PasiveEffectInstantiationMode PasiveAbilityInitialization()
    {
        _socksManager = new SocksView(abilityPrefab, unit.transform);
        if(!unit.isPassiveMode)
            sendRequestHeroAbility();
        return PasiveEffectInstantiationMode.Custom;
       
    }

    public void setupAbility(AbilityEvent a)
    {
        _socsLeft = a.Targets[0].Effect.StackCount;
        _socksManager.setSockCount(_socsLeft);
        if (!unit.HasEffect(a.AbilityID))
            unit.AddEffect(new GenericHeroAbilityEffect(a.AbilityID, unit));
    }

    protected override void OnExecution(AbilityEvent a)
    {
        _socsLeft = a.Targets[0].Effect.StackCount;
        _socksManager.setSockCount(_socsLeft);
    }

   
}

public class SocksView
{
    GameObject _abilityPrefab;
    Transform _owner;
    GameObject _effectObject;
    DeleteSocks _effectController;

    public SocksView(GameObject abilityPrefab,Transform owner)
    {
        _abilityPrefab = abilityPrefab;
        _owner = owner;
    }

    /// <summary>
    /// Creates the instance on the first positive count and forwards later positive counts to it.
    /// At zero or below it destroys the instance, so a later positive count builds a fresh one.
    /// </summary>
    public void setSockCount(int count)
    {
        if (_effectObject == null)
        {
            if (count > 0)
                createAnimation();
        }
        else
        {

            if (count > 0)
                _effectController.setSockCount(count);
            else
            {
                Debug.Log("NO MORE SOCKS");
                GameObject.Destroy(_effectObject);
                _effectObject = null;
                _effectController = null;
            }


        }
    }

    void createAnimation()
    {
       _effectObject = GameObject.Instantiate(_abilityPrefab) as GameObject;
       _effectObject.transform.SetParent(_owner);
       _effectObject.transform.localPosition = Vector3.zero;
       _effectController = _effectObject.GetComponent<DeleteSocks>();
       
    }
}

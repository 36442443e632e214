/*
 * Declares TempBaseAbility and six empty classes derived from it, none with members or behaviour.
 */
using taltalia.abilities;
using taltalia.model;
using UnityEngine;

public class TempBaseAbility {
}

public class TempBlindAbility : TempBaseAbility {

}

public class TempFireBoostAbility : TempBaseAbility {

}

public class TempHastenAbility : TempBaseAbility {

}

public class TempLevelUpAbility : TempBaseAbility {

}

public class TempPoisonAbility : TempBaseAbility {

}

public class TempSlowerAbility : TempBaseAbility {

}

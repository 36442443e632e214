/*
 * Base holding the effects resource path and parent transform; signature defaults to empty.
 */
using UnityEngine;

public class BaseEffectManager
{
	protected const string			PATH_TO_EFFECTS						= "Game/Effects/";

	protected Transform _effectsParent;

    public virtual string signature
    {
        get
        {
            return string.Empty;
        }
    }
}

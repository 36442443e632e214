/*
 * Builds the shipyard ship model from four stacked parts: body, ballista, eyepiece and tail. Each
 * part's prefab level comes from the profile's shipyard abilities, and the parts are rebuilt
 * whenever the profile reports a slot, selection or upgrade change. The ballista hangs on a pivot
 * of the body, and the eyepiece and tail hang on pivots of the ballista. So replacing a parent
 * part first detaches its children to keep them from being destroyed with it, then reattaches them
 * to the new parent. Holding the ship for InfoPanelsManager.descriptionHoldTime seconds opens the
 * ship info panel once per press.
 */
using UnityEngine;

public class ShipYardShip : MonoBehaviour
{
    public GameObject ShipBody
    {
        get
        {
            return body;
        }
    }

    public Transform bodyParent;

    public ObjectType bodyType;
    public ObjectType ballistaType;
    public ObjectType eyepieceType;
    public ObjectType tailType;

    private GameObject body;
    private GameObject balista;
    private GameObject eyepiece;
    private GameObject tail;

    /// <summary>
    /// Levels start at -1, so the first UpdateComponents differs for every part: it loads body and
    /// ballista even at level 0, while eyepiece and tail are loaded only for levels above 0.
    /// </summary>
    private int bodyLevel = -1;
    private int balistaLevel = -1;
    private int eyepieceLevel = -1;
    private int tailLevel = -1;

    private bool pressed = false;
    private bool hold = false;
    private float pressTime;

    #region Unity lifetime

    void Start()
    {
        // The same three handlers are removed in OnDestroy, so the profile's events do not keep
        // referencing a destroyed ship.
        Profile.instance.shipYard.OnSlotAbilityUpdated += OnSlotAbilityUpdated;
        Profile.instance.shipYard.OnAbilitySelected += OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded += OnAbilityUpgraded;

        UpdateComponents();
    }

    void OnDestroy()
    {
        Profile.instance.shipYard.OnSlotAbilityUpdated -= OnSlotAbilityUpdated;
        Profile.instance.shipYard.OnAbilitySelected -= OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded -= OnAbilityUpgraded;
    }

    #endregion


    #region Callbacks from profile

    /// <summary>
    /// All three handlers ignore their arguments and rerun the full rebuild, which replaces only
    /// parts whose level changed.
    /// </summary>
    private void OnSlotAbilityUpdated(int slotId, bool isEnabled)
    {
        UpdateComponents();
    }

    private void OnAbilitySelected(int abilityId, bool isSelected)
    {
        UpdateComponents();
    }

    private void OnAbilityUpgraded(int abilityId, int level)
    {
        UpdateComponents();
    }

    #endregion


    #region Work with profile

    private void UpdateComponents()
    {
        // Level is 0 when the Body ability is not selected, otherwise its upgrade level; for
        // example, selected at level 2, the level-2 body prefab is loaded.
        int newBodyLevel = 0;
        if (Profile.instance.shipYard.IsAbilitySelected((int)ShipAbility.Body))
        {
            newBodyLevel = Profile.instance.shipYard.GetAbilityLevel((int)ShipAbility.Body);
        }

        //---Body---
        if (bodyLevel != newBodyLevel)
        {
            bodyLevel = newBodyLevel;

            if (body != null)
            {
                if (balista != null)
                {
                    // Destroy also removes child objects, so the ballista is detached first and
                    // then moved onto the new body's pivot by AssignBalista.
                    balista.transform.SetParent(null);
                }

                GameObject.Destroy(body);
                body = null;
            }

            // The body is always loaded, even at level 0, and its prefab must carry
            // ShipYardShipPivots for AssignBalista.
            body = ObjectLoader.instance.getInstance(bodyType, bodyLevel);
            body.transform.SetParent(bodyParent, false);

            AssignBalista();
        }

        //---Ballista---
        int newBalistaLevel = 0;
        if (Profile.instance.shipYard.IsAbilitySelected((int)ShipAbility.Ballista))
        {
            newBalistaLevel = Profile.instance.shipYard.GetAbilityLevel((int)ShipAbility.Ballista);
        }
        if (balistaLevel != newBalistaLevel)
        {
            balistaLevel = newBalistaLevel;

            if (balista != null)
            {
                if (eyepiece != null)
                {
                    // Eyepiece and tail sit under the ballista, so they are detached before it is
                    // destroyed and reattached to the new ballista's pivots below.
                    eyepiece.transform.SetParent(null);
                }

                if (tail != null)
                {
                    tail.transform.SetParent(null);
                }

                GameObject.Destroy(balista);
                balista = null;
            }

            balista = ObjectLoader.instance.getInstance(ballistaType, balistaLevel);

            AssignBalista();
            AssignEyepiece();
            AssignTail();
        }

        //---Eyepiece---
        int newEyepieceLevel = 0;
        if (Profile.instance.shipYard.IsAbilitySelected((int)ShipAbility.Eyepiece))
        {
            newEyepieceLevel = Profile.instance.shipYard.GetAbilityLevel((int)ShipAbility.Eyepiece);
        }
        if (eyepieceLevel != newEyepieceLevel)
        {
            eyepieceLevel = newEyepieceLevel;

            if (eyepiece != null)
            {
                GameObject.Destroy(eyepiece);
                eyepiece = null;
            }

            // Unlike body and ballista, eyepiece and tail exist only at levels above 0, so
            // deselecting them just destroys the current part.
            if (newEyepieceLevel > 0)
            {
                eyepiece = ObjectLoader.instance.getInstance(eyepieceType, eyepieceLevel);

                AssignEyepiece();
            }
        }

        //---Tail---
        int newTailLevel = 0;
        if (Profile.instance.shipYard.IsAbilitySelected((int)ShipAbility.Tail))
        {
            newTailLevel = Profile.instance.shipYard.GetAbilityLevel((int)ShipAbility.Tail);
        }
        if (tailLevel != newTailLevel)
        {
            tailLevel = newTailLevel;

            if (tail != null)
            {
                GameObject.Destroy(tail);
                tail = null;
            }

            if (newTailLevel > 0)
            {
                tail = ObjectLoader.instance.getInstance(tailType, tailLevel);

                AssignTail();
            }
        }
    }

    private void AssignBalista()
    {
        if (balista != null)
        {
            ShipYardShipPivots pivots = body.GetComponent<ShipYardShipPivots>();

            // SetParent with false keeps the local transform, and the zeroed local position puts
            // the part exactly on the pivot.
            balista.transform.SetParent(pivots.BalistaRoot, false);
            balista.transform.localPosition = Vector3.zero;
        }
    }

    private void AssignEyepiece()
    {
        if (eyepiece != null)
        {
            // Requires a ballista carrying ShipYardBalistaPivots; UpdateComponents handles body
            // and ballista before eyepiece and tail, so it exists by then.
            ShipYardBalistaPivots pivots = balista.GetComponent<ShipYardBalistaPivots>();

            eyepiece.transform.SetParent(pivots.EyepieceRoot, false);
            eyepiece.transform.localPosition = Vector3.zero;
        }
    }

    private void AssignTail()
    {
        if (tail != null)
        {
            ShipYardBalistaPivots pivots = balista.GetComponent<ShipYardBalistaPivots>();

            tail.transform.SetParent(pivots.TailRoot, false);
            tail.transform.localPosition = Vector3.zero;
        }
    }

    #endregion


    #region Input handling

    public void OnPointerDown()
    {
        //long press
        pressTime = Time.time;
        // Starts a long-press timer that Update checks each frame.
        pressed = true;
        hold = false;
    }

    public void OnPointerUp()
    {
        if (pressed)
        {
            // A release before the hold threshold counts as a click, for which no action is taken.
            if (!hold)
            {
                //click
            }
        }

        pressed = false;
    }

    void Update()
    {
        if (pressed && !hold)
        {
            float currTime = Time.time;
            if (currTime - pressTime >= InfoPanelsManager.descriptionHoldTime)
            {
                // Setting hold stops the check, so one press opens the panel at most once.
                hold = true;
                InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("ShipInfoPanel", transform, false, true);
            }
        }
    }

    #endregion
}

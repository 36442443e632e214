/*
 * Builds the 3D ship preview from a ShipUpgradesInfo by creating level-specific prefabs through
 * ObjectLoader. The body goes under BodyParent, the ballista under the body's
 * ShipYardShipPivots.BalistaRoot, and the eyepiece and tail under the ballista's
 * ShipYardBalistaPivots roots. A part is rebuilt only when its own level, or the level of a part
 * it is mounted on, differs from the last applied info. Holding the ship down long enough also
 * opens an info panel.
 */
using UnityEngine;

public class ShipYardShipLogic : MonoBehaviour
{
    public Transform BodyParent;

    [SerializeField] private ObjectType bodyType;

    [SerializeField] private ObjectType ballistaType;

    [SerializeField] private ObjectType eyepieceType;

    [SerializeField] private ObjectType tailType;

    private GameObject _shipBody;

    private GameObject _balistaGO;

    private GameObject _eyepieceGO;
    
    private GameObject _tailGO;

    /// <summary>
    /// Every level starts at -1, so the first UpdateView with real levels (0 or more) differs on
    /// each part and spawns all of them.
    /// </summary>
    private ShipUpgradesInfo _info = new ShipUpgradesInfo
                                         {
                                             BalistaLevel = -1,
                                             EyepieceLevel = -1,
                                             ShipLevel = -1,
                                             TailLevel = -1
                                         };

    public GameObject ShipBody
    {
        get
        {
            return _shipBody;
        }
    }

    /// <summary>
    /// The new info is stored only after spawning, because the spawn methods compare against the
    /// previous info. Unused assets left by destroyed parts are then released.
    /// </summary>
    public void UpdateView(ShipUpgradesInfo info)
    {
        SpawnShip(info);
        _info = info;

        Resources.UnloadUnusedAssets();
    }
    
    private void SpawnShip(ShipUpgradesInfo info)
    {
        if (_info.ShipLevel != info.ShipLevel)
        {
            if (_shipBody)
            {
                Destroy(_shipBody);
                _shipBody = null;
            }

            _shipBody = ObjectLoader.instance.getInstance(bodyType, info.ShipLevel);
            if (_shipBody == null)
            {
                Debug.LogError("Не найден префаб для корабля на уровень" + info.ShipLevel + ", не далось инстансировать корабль");        
            }
            _shipBody.transform.SetParent(BodyParent, false);
        }

        SpawnBalistaWithUpgrades(info);
    }

    private void SpawnBalistaWithUpgrades(ShipUpgradesInfo info)
    {
        // Destroying the old body also destroys its children, so the ballista must be respawned on
        // a ship level change even when its own level is unchanged.
        if (_info.BalistaLevel != info.BalistaLevel || info.ShipLevel != _info.ShipLevel)
        {
            var shipPivot = _shipBody.GetComponent<ShipYardShipPivots>();
            if (shipPivot == null)
            {
                Debug.LogError("Не найден компонент " + typeof(ShipYardShipPivots).Name + " у корабля, не могу инстансировать балисту");
                return;
            }

            if (_balistaGO)
            {
                Destroy(_balistaGO);
            }
            
            _balistaGO = ObjectLoader.instance.getInstance(ballistaType, info.BalistaLevel);
            if (_balistaGO == null)
            {
                Debug.LogError("Нету префаба для балисты на уровень " + info.BalistaLevel + ", неудалось инстансировать балисту");        
                return;
            }
            _balistaGO.transform.SetParent(shipPivot.BalistaRoot, false);
        }
        // Reached when the ballista was not rebuilt and none exists, leaving its upgrades nothing
        // to attach to.
        if (_balistaGO == null)
        {
            return;
        }
        SpawnBalistaUpgrades(_balistaGO, info);
    }

    private void SpawnBalistaUpgrades(GameObject balista, ShipUpgradesInfo info)
    {
        var balistaPivot = balista.GetComponent<ShipYardBalistaPivots>();
        if (balistaPivot == null)
        {
            Debug.LogError("Не найден компонент " + typeof(ShipYardBalistaPivots).Name + " у балисты, неудалось инстансировать ее улучшения"); 
            return;
        }

        // Same rule as for the ballista: rebuilding a parent destroys the eyepiece with it, so the
        // eyepiece is respawned whenever the ballista or ship level changed. Example: going from
        // ballista 1 to 2 with eyepiece 0 unchanged still recreates the eyepiece on the new
        // ballista.
        if (info.EyepieceLevel != _info.EyepieceLevel
            || _info.BalistaLevel != info.BalistaLevel
            || info.ShipLevel != _info.ShipLevel)
        {
            if (_eyepieceGO)
            {
                Destroy(_eyepieceGO);
            }

            _eyepieceGO = ObjectLoader.instance.getInstance(eyepieceType, info.EyepieceLevel);
            if (_eyepieceGO == null)
            {
                Debug.LogError("Нету префаба для окуляра на уровень " + info.EyepieceLevel + ", неудалось инстансировать окуляр");        
            }
            else
            {
                _eyepieceGO.transform.SetParent(balistaPivot.EyepieceRoot, false);
            }
        }

        if (info.TailLevel != _info.TailLevel
            || _info.BalistaLevel != info.BalistaLevel
            || info.ShipLevel != _info.ShipLevel)
        {
            if (_tailGO)
            {
                Destroy(_tailGO);
            }

            _tailGO = ObjectLoader.instance.getInstance(tailType, info.TailLevel);
            if (_tailGO == null)
            {
                Debug.LogError("Нету префаба для хвоста на уровень " + info.TailLevel + ", неудалось инстансировать хвост");        
                return;
            }
            _tailGO.transform.SetParent(balistaPivot.TailRoot, false);
        }
    }

    /// <summary>
    /// Press state for the long-press gesture; Update shows the panel once per press after the hold
    /// time.
    /// </summary>
    private bool pressed;
    private bool hold;
    private float pressTime;
    public void OnPointerDown()
    {
        pressTime = Time.time;
        pressed = true;
        hold = false;
    }

    public void OnPointerUp()
    {
        pressed = false;
    }

    private void Update()
    {
        if (pressed && !hold)
        {
            var timeNow = Time.time;
            // Setting hold means the panel opens only once while the pointer stays down; a new
            // press clears it again.
            if (timeNow - pressTime >= InfoPanelsManager.descriptionHoldTime)
            {
                hold = true;
                InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("ShipInfoPanel", transform, false, true);
            }
        }
    }
}

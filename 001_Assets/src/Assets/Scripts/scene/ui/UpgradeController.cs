/*
 * Drives one buy button for leveling up, using the UpgradeDataSource on the same GameObject. It
 * refreshes when resources change, when the data source's target changes, when an upgrade
 * finishes, and after a successful buy. Each refresh registers the current level's product with
 * ProductManager, then points the button at that product id. The button is enabled only when an
 * upgrade is possible, and at the last level it shows a localized max-level label.
 */
using UnityEngine;

/// <summary>
/// принимает события от data source и upgrade button, обновляет UI
/// назначает тип и цену покупки upgrade button и инициирует повышения 
/// </summary>
public class UpgradeController : MonoBehaviour {

    [SerializeField]
    private BuyButton buyButton;
    [SerializeField]
    private string maxUpgradeStringKey;

    private UpgradeDataSource _dataSource;

    /// <summary>
    /// Resource events follow enable and disable, while data source and button listeners last from
    /// Init until OnDestroy.
    /// </summary>
    private void OnEnable() {
        Profile.instance.OnResourcesChange += OnResourcesChange;
    }

    private void OnDisable() {
        Profile.instance.OnResourcesChange -= OnResourcesChange;
    }

    void Start() {
        // Init runs 0.1 s after Start and is called by its string name, so renaming Init breaks
        // the call.
        Invoke("Init", 0.1f);
    }

    void Init() {        
        _dataSource = GetComponent<UpgradeDataSource>();
        if (_dataSource == null) {
            Debug.LogError("data source not found at object: " + Utils.createFullNameOfObject(this));
        }
        _dataSource.onTargetChange += OnTargetChange;
        _dataSource.onUpgradeFinished += OnUpgradeFinished;
        buyButton.onBuySuccess.AddListener(this.OnBuySuccess);
        updateUI();

    }

    void OnDestroy() {
        if (_dataSource != null) {
            _dataSource.onTargetChange -= OnTargetChange;
            _dataSource.onUpgradeFinished -= OnUpgradeFinished;
        }
        buyButton.onBuySuccess.RemoveListener(this.OnBuySuccess);
    }

    private void OnTargetChange(UpgradeDataSource sender) {
        updateUI();
    }

    private void OnUpgradeFinished(UpgradeDataSource sender) {
        updateUI();
    }

    private void OnResourcesChange(Profile profile, ResourceKind kind, int delta) {
        updateUI();
    }

    /// <summary>
    /// обновить элементы управления
    /// </summary>
    private void updateUI() {
        configureProduct();
        configureButton();
    }

    /// <summary>
    /// настроить продукт на основе данных конфига
    /// </summary>
    private void configureProduct() {
        var data = _dataSource.currentLevelData();

        // Each upgrade id is added only once across repeated refreshes, and an empty id adds
        // nothing.
        if (!string.IsNullOrEmpty(data.upgradeId) && !ProductManager.instance.ContainsProduct(data.upgradeId)) {
            ProductManager.instance.AddProduct(data.upgradeId, data.price, "generated buy UpgradeController");
        } 
    }

    /// <summary>
    /// включить кнопки и текстовки со ссылками на продукты
    /// </summary>
    private void configureButton() {
        //activate product buttons
        enableButtonForConfig();

        var data = _dataSource.currentLevelData();
        buyButton.setProductId(data.upgradeId);
        var upgradePosibe = _dataSource.isUpgradePosibe();
        // This overrides the unconditional enable above, so the final enabled state follows
        // isUpgradePosibe.
        buyButton.enableButton(upgradePosibe);        

        // At the last level the button cannot be pressed, and its text comes from Strings under
        // maxUpgradeStringKey.
        if (data.isLast) {
            buyButton.CanPressed(false);
            buyButton.text = Strings.instance[maxUpgradeStringKey];
        }
    }

    /// <summary>
    /// Обработка событий upgrade buttons
    /// </summary>
    /// <param name="product"></param>
    private void OnBuySuccess(SimpleProduct product) {
        // The data source applies the level-up first, so the refresh picks up the next level's
        // product and price.
        _dataSource.upgrade();
        updateUI();
        SoundManager.instance.playEffect(SoundID.upgradePress);
    }

    private void enableButtonForConfig() {
        buyButton.enableButton(true);
    }
}

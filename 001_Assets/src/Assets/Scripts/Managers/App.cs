using UnityEngine;

// The root of the App scene: starts the game's services, keeps the window manager and stays for the whole run.
public class App : MonoBehaviour
{
	public static App instance;
	public static FBEngine fbEngine;
	public static TwitterEngine twitterEngine;

	public WindowManager windowManager;

	public GameObject uiRoot;
	public TimeManager timeManager;
	public Purchases.PurchasesManager purchasesManager;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		FileIO.init();
		LogSupport.LogManager.init();
		LogSupport.LogManager.instance.enableToSendLogs(this);
		AuthData.init();
		DataInitilizer.loadDataFiles();
		SpriteLoader.init();
		ObjectLoader.init();
		ProductManager.Init();
		// the profile's saver and the units in training read their time slots from the time manager
		TimeManager.init(timeManager);
		Profile.init();
		SimpleInventory.init();
		TrainProfile.init();
		SocialLogging.init();

		fbEngine = new FBEngine();
		twitterEngine = new TwitterEngine();

		foreach (WindowLayer layer in System.Enum.GetValues(typeof(WindowLayer)))
		{
			if (uiRoot.transform.FindChild(layer.ToString()) == null)
			{
				new GameObject(layer.ToString(), typeof(RectTransform)).transform.SetParent(uiRoot.transform, false);
			}
		}
		windowManager = new WindowManager(uiRoot);
	}

	// the scene's other singletons (SessionManager, SocialManager) have run their Awake by now
	private void Start()
	{
		SocialManager.instance.Init();
		SessionManager.instance.init();
		PurchasesInitializer.init(purchasesManager, AuthData.uid);
		// the app's version against the CMS's actual one: an old app is sent to the store
		GetComponent<AppConfigLoader>().checkVersion(isActual => { if (!isActual) Hint.instance.Show("UpdateVersionHint"); });

		windowManager.PushScene(Scenes.login, null);
	}

	private void Update()
	{
		windowManager.OnUpdate();
	}

	public void updateLanguage()
	{
		Strings.instance.UpdateLanguage();
	}
}

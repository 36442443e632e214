/*
 * Checks whether the static info, server and locale data files have changed, at start and on
 * resume, fetching them one after another in a coroutine and then optionally applying them. Start
 * stores the instance in a static field so menuLoaded can run a check that was deferred from a
 * resume with no ArenaScreen present. Each check ends by invoking OnFinished, at once when skipped
 * or when the coroutine completes.
 */
using GameAssets;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameDataFilesUpdater : MonoBehaviour
{
	[SerializeField]
	private bool needToReloadDataAfterUpdate;

	[SerializeField]
	private GameObject[] objectToDestroy;

	public UnityEvent OnFinished;

	private string _baseCmsUrl;

	private string _cmsUrl;

	private string _localeUrl;

	private string _serverCmsUrl;

	private bool isUpdating;

	private const int UPDATE_DELAY = 10000;

	private bool _needToCheck;

	/// <summary>
	/// Static, so the throttle survives scene reloads and new instances of this component.
	/// </summary>
	private static int _lastUpdateTime;

	private static GameDataFilesUpdater __instance;

	private void Start()
	{
		__instance = this;
		initUrls();
		checkFiles();
	}

	private void initUrls()
	{
		_baseCmsUrl = NetworkConfigurationAccessPoint.connection.cmsUrl;
		_cmsUrl = CmsUrlConfig.cmsUrl;
		_serverCmsUrl = CmsUrlConfig.serverCmsUrl;
		_localeUrl = CmsUrlConfig.localeUrl;
	}

	private void OnApplicationPause(bool paused)
	{
		Debug.Log("PAUSE: " + paused);
		// On resume with an ArenaScreen present the check runs now; otherwise it waits for
		// menuLoaded.
		if (!paused)
		{
			UnityEngine.Object @object = UnityEngine.Object.FindObjectOfType(typeof(ArenaScreen));
			if (@object != null)
			{
				checkFiles();
			}
			else
			{
				_needToCheck = true;
			}
		}
	}

	public static void menuLoaded()
	{
		if (__instance != null)
		{
			__instance.checkIfNeeded();
		}
	}

	private void checkIfNeeded()
	{
		if (_needToCheck)
		{
			_needToCheck = false;
			checkFiles();
		}
	}

	private void checkFiles()
	{
		// Skipped when offline, when already updating, or when fewer than UPDATE_DELAY
		// Ticks.ticks() units have passed since the last finished run; a skipped check still fires
		// OnFinished.
		if (Reachability.isOnline() && !isUpdating && Ticks.ticks() - _lastUpdateTime >= UPDATE_DELAY)
		{
			StartCoroutine(checkFilesImp());
		}
		else
		{
			callOnFinished();
		}
	}

	private IEnumerator checkFilesImp()
	{
		// Set before the first yield so a call arriving during the coroutine cannot start a second
		// one.
		isUpdating = true;
		yield return null;
		yield return null;
		bool isFinished = false;
		bool isCmsUpdated = false;
		bool isServerCmsUpdated = false;
		bool isLocaleUpdated = false;
		UpdatableResourceLoader cmsLoader = new UpdatableResourceLoader(ResourceLoaders.infoLoder);
		Debug.Log("LOADING: CMS");
		cmsLoader.refreshFile(_baseCmsUrl + _cmsUrl, delegate(bool isFileUpdated)
		{
			isCmsUpdated = isFileUpdated;
			isFinished = true;
			Debug.Log("LOADING FINISHED: isFileUpdated=" + isFileUpdated);
		});
		// isFinished is cleared before each next request, so the three downloads never overlap; if
		// a callback never fires, the coroutine waits forever and isUpdating stays true.
		yield return new WaitUntil(() => isFinished);
		isFinished = false;
		UpdatableResourceLoader serverCmsLoader = new UpdatableResourceLoader(ResourceLoaders.serverLoder);
		Debug.Log("LOADING: SERVER CMS");
		serverCmsLoader.refreshFile(_baseCmsUrl + _serverCmsUrl, delegate(bool isFileUpdated)
		{
			isServerCmsUpdated = isFileUpdated;
			isFinished = true;
			Debug.Log("LOADING FINISHED: isFileUpdated=" + isFileUpdated);
		});
		yield return new WaitUntil(() => isFinished);
		isFinished = false;
		UpdatableResourceLoader localeLoader = new UpdatableResourceLoader(ResourceLoaders.stringsLoder);
		Debug.Log("LOADING: LOCALE");
		localeLoader.refreshFile(_baseCmsUrl + _localeUrl, delegate(bool isFileUpdated)
		{
			isLocaleUpdated = isFileUpdated;
			isFinished = true;
			Debug.Log("LOADING FINISHED: isFileUpdated=" + isFileUpdated);
		});
		yield return new WaitUntil(() => isFinished);
		if (needToReloadDataAfterUpdate)
		{
			updatedGameData(isLocaleUpdated, isCmsUpdated, isServerCmsUpdated);
		}
		_lastUpdateTime = Ticks.ticks();
		isUpdating = false;
		callOnFinished();
	}

	private void updatedGameData(bool isLocaleUpdated, bool isCmsUpdated, bool isServerCmsUpdated)
	{
		Debug.LogFormat("UPDATE DATA: isLocaleUpdated={0}, isCmsUpdated={1}, isServerCmsUpdated={2}", isLocaleUpdated, isCmsUpdated, isServerCmsUpdated);
		// A CMS or server change destroys the listed objects, clears Info.IsInited and reloads the
		// App scene, while a locale-only change just re-reads strings. For example, cms=false,
		// server=true and locale=true takes the reload branch and skips Strings.init.
		if (isCmsUpdated || isServerCmsUpdated)
		{
			for (int i = 0; i < objectToDestroy.Length; i++)
			{
				if (objectToDestroy[i] != null)
				{
					UnityEngine.Object.Destroy(objectToDestroy[i]);
				}
			}
			Info.IsInited = false;
			SceneManager.LoadScene("App");
		}
		else if (isLocaleUpdated)
		{
			Strings.init(ResourceLoaders.stringsLoder);
		}
	}

	private void callOnFinished()
	{
		if (OnFinished != null)
		{
			OnFinished.Invoke();
		}
	}
}

/*
 * Handles presses on a basket view, where a short tap on a collider named Instagram, Facebook or
 * Twitter shares a random poster on that service if its bonus is not yet marked as shared, and a
 * press held past one second on one of those or on "Body" looks the bonus up instead. Sharing
 * results are reported to the SocialApi handed in through GetSocialApi, so it must be set before
 * any share completes. The basket animator's three egg flags and two back-egg flags follow the
 * shared-bonus flags, resynced on enable and whenever the bonus data changes. Every event
 * subscribed in OnEnable is removed in OnDisable.
 */
using taltalia;
using taltalia.enums;
using taltalia.network;
using taltalia.network.data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerBasketTab : MonoBehaviour, ISocialTab
{
    /// <summary>
    /// Set only by GetSocialApi; each success handler calls it directly, so it must be set before a
    /// share reports back.
    /// </summary>
    private SocialApi socialApi;

    //animator constants 
    private const string egg1Key = "egg1";
    private const string egg2Key = "egg2";
    private const string egg3Key = "egg3";
    private const string backEgg1Key = "bggEgg1";
    private const string backEgg2Key = "bggEgg2";

    /// <summary>
    /// SetupAnimStatus drives egg2 from Facebook, egg1 from Twitter and egg3 from Instagram, and
    /// both back eggs from the all-bonuses flag.
    /// </summary>
    [SerializeField] private Animator basketAnimator;

    /// <summary>
    /// Seconds the button must stay down before the press counts as a hold rather than a tap.
    /// </summary>
    private const float longTapThreshold = 1.0f;
    /// <summary>
    /// Exclusive upper bound for the integer Random.Range, so poster indices run from 0 to 3.
    /// </summary>
    private const int postersCount = 4;

    private float mouseDownStartTime;
    /// <summary>
    /// True from button-down until the hold fires; it gates both the tap action on release and the
    /// hold action, so one press triggers at most one of them.
    /// </summary>
    private bool isShowBonus;

    /// <summary>
    /// Both maps are keyed by the exact collider name hit by the raycast and are filled in Start.
    /// </summary>
    Dictionary<string, System.Action> socialCommands;
    Dictionary<string, System.Action<string>> showBonusesCommands;

    public delegate void SendFakeData(ChickOpenResultData fakeResult);
    /// <summary>
    /// Raised only by TESTSendFakeFacebook with a locally built result.
    /// </summary>
    public static event SendFakeData FakeFacebookData;

    private void OnEnable()
    {
        App.twitterEngine.PostSuccessAction += OnTwitterSuccessPost;
        SPInstagram.OnPostingCompleteAction += OnPostingCompleteAction;
        Profile.instance.socialProfile.SharedBonuses.GetAllBonuses += GetAllBonuses;
        Profile.instance.socialProfile.SharedBonuses.DataChanging += SetupAnimStatus;
        // Syncs the animator at once, since the bonus flags may have changed while this object was
        // disabled.
        SetupAnimStatus();
    }

    private void OnDisable()
    {
	    // Unsubscribes from the Twitter engine only while App.instance is still non-null.
	    if(App.instance!=null) App.twitterEngine.PostSuccessAction -= OnTwitterSuccessPost;
        SPInstagram.OnPostingCompleteAction -= OnPostingCompleteAction;
        Profile.instance.socialProfile.SharedBonuses.GetAllBonuses -= GetAllBonuses;
        Profile.instance.socialProfile.SharedBonuses.DataChanging -= SetupAnimStatus;
		if (SoundManager.instance != null) {
			SoundManager.instance.stopAllEffects ();
		}
    }

    private void Start()
    {
        socialCommands = new Dictionary<string, System.Action>
        {
            { "Instagram", SendToInstagram },
            { "Facebook", SendToFacebook },
            { "Twitter", SendToTwitter },
        };

        showBonusesCommands = new Dictionary<string, System.Action<string>>
        {
            { "Instagram",ShowBonus },
            { "Facebook",ShowBonus },
            { "Twitter",ShowBonus },
            { "Body",ShowBonus },
        };
    }

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Records the press start time and re-arms both the tap and the hold paths.
			mouseDownStartTime = Time.time;
			isShowBonus = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			var inputPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// A zero direction makes the raycast test only the point under the pointer. For
			// example, pressing at t=5.0 and releasing at t=5.4 runs the tap action, while
			// releasing at t=6.3 does not, because the hold branch already cleared isShowBonus
			// once t passed 6.0.
			var result = Physics2D.Raycast(inputPoint, Vector2.zero);
			if (result.collider != null && isShowBonus)
				ChooseAction(result.collider.name);
			
			// Runs on every release, whether or not anything was hit.
			CloseBonusView();
		}
		// Checked every frame while the button is held; clearing isShowBonus makes the hold fire
		// once per press.
		if (Input.GetMouseButton(0) && (Time.time - mouseDownStartTime) > longTapThreshold && isShowBonus)
		{
			isShowBonus = false;
			var inputPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			var result = Physics2D.Raycast(inputPoint, Vector2.zero);
			if (result.collider != null)
				ChooseShowBonus(result.collider.name);
		}
	}

    //call by socialApi after initialize
	public void GetSocialApi(SocialApi socApi)
	{
		socialApi = socApi;
	}

	/// <summary>
	/// Toggling the GameObject fires OnEnable or OnDisable, which adds or removes this tab's event
	/// subscriptions.
	/// </summary>
	public void SetActive(bool isActive)
	{
		gameObject.SetActive (isActive);
	}

    private void SetupAnimStatus()
    {
        basketAnimator.SetBool(egg2Key, Profile.instance.socialProfile.SharedBonuses.IsFacebook);
        basketAnimator.SetBool(egg1Key, Profile.instance.socialProfile.SharedBonuses.IsTwitter);
        basketAnimator.SetBool(egg3Key, Profile.instance.socialProfile.SharedBonuses.IsInstagram);
        basketAnimator.SetBool(backEgg1Key, Profile.instance.socialProfile.SharedBonuses.IsAllBonuses);
        basketAnimator.SetBool(backEgg2Key, Profile.instance.socialProfile.SharedBonuses.IsAllBonuses);
    }

	private void ChooseAction(string name)
	{
        // Names without an entry, such as "Body" on a tap, are ignored.
        if (socialCommands.ContainsKey(name))
        {
            var action = socialCommands[name];
            action();
        }
    }

	private void ChooseShowBonus(string name)
	{
	    // All four entries route to ShowBonus, which receives the collider name as the bonus name.
	    if (showBonusesCommands.ContainsKey(name))
        {
            var showBonus = showBonusesCommands[name];
            showBonus(name);
        }
    }

    //call wrapper function
    private void SendToInstagram()
    {
        // Each service shares only while its bonus is not yet marked as shared.
        if (!Profile.instance.socialProfile.SharedBonuses.IsInstagram)
        {
            var texture = GetRandomPoster();
            var item = texture.texture;
            SA_Singleton<SPInstagram>.Instance.Share(texture.texture);
            // The success notice is sent as soon as Share returns.
            OnInstagramSuccessPost();
        }
    }

    //call wrapper function
    private void SendToFacebook()
    {
        if (!Profile.instance.socialProfile.SharedBonuses.IsFacebook)
        {
            Debug.LogWarning("Start Share Post");
            var texture = GetRandomPoster();
            // Facebook reports success only through this callback.
            SocialManager.instance.PostOnWall("Here is post from Beardmen", texture.texture, OnFacebookSuccessPost);
        }
    }

    //call wrapper function
    private void SendToTwitter()
    {
        if (!Profile.instance.socialProfile.SharedBonuses.IsTwitter)
        {
            var texture = GetRandomPoster();
            // Twitter sharing takes a Texture, so the sprite is converted first.
            var tex = SpriteTextureUtility.TextureFromSprite(texture);
            SPShareUtility.TwitterShare("This is my text to share",tex);
            OnTwitterSuccessPost();
        }
    }

    private void ShowBonus(string bonusName)
    {
        var currentBonus = Profile.instance.socialProfile.SharedBonuses.GetBonus(bonusName);
        // A name with no bonus does nothing.
        if (currentBonus != null)
        {
            Debug.Log("SHOW BONUS");
        }
    }

    private void GetAllBonuses()
    {
        // Gives the same result as SetupAnimStatus when IsAllBonuses is true.
        basketAnimator.SetBool(backEgg1Key, true);
        basketAnimator.SetBool(backEgg2Key, true);
    }

    private void CloseBonusView()
    {
        Debug.Log("CloseBonus");
    }

    private Sprite GetRandomPoster()
    {
        var rnd = Random.Range(0, postersCount);
        var sp = SpriteLoader.instance.getSprite(SpriteType.socialPosters, rnd);
        return sp;
    }

    /// <summary>
    /// Waits three seconds before reporting the share of the given type.
    /// </summary>
    private IEnumerator WaitToSendSucessPost(EggPostType notifType)
    {
        yield return new WaitForSeconds(3f);
        socialApi.notifyAboutSharing(notifType);
    }

    private void OnPostingCompleteAction(InstagramPostResult result)
    {
        // Only a Success result is forwarded; other results are dropped.
        if (result == InstagramPostResult.Success)
            OnInstagramSuccessPost();
    }

    private void OnInstagramSuccessPost()
    {
        socialApi.notifyAboutSharing(EggPostType.instagramm);
    }

    private void OnFacebookSuccessPost()
    {
        Debug.LogWarning("OnFacebookSuccessPost");
        socialApi.notifyAboutSharing(EggPostType.facebook);
    }

    private void OnTwitterSuccessPost()
    {
        socialApi.notifyAboutSharing(EggPostType.twitter);
    }

    /// <summary>
    /// Builds a result holding one facebook chick, with Percent 10 and BonusType 10, and raises
    /// FakeFacebookData with it.
    /// </summary>
    void TESTSendFakeFacebook()
    {
        ChickOpenResultData data = new ChickOpenResultData();
        data.Chicks = new List<taltalia.model.SharedChick>();
        taltalia.model.SharedChick chick = new taltalia.model.SharedChick();
        chick.Percent = 10;
        chick.BonusType = 10;
        chick.Type = ChickenType.facebook;

        data.Chicks.Add(chick);

        FakeFacebookData(data);
    }

    /// <summary>
    /// Turns on all three eggs at once, then the back eggs eight seconds later through AddTwoBirds.
    /// </summary>
    void TESTAnims()
    {
        basketAnimator.SetBool(egg2Key, true);
        basketAnimator.SetBool(egg1Key, true);
        basketAnimator.SetBool(egg3Key, true);
        StartCoroutine(AddTwoBirds());
    }

    IEnumerator AddTwoBirds()
    {
        yield return new WaitForSeconds(8f);
        basketAnimator.SetBool(backEgg1Key, true);
        basketAnimator.SetBool(backEgg2Key, true);
    }
}

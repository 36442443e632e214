/*
 * Keeps one hint overlay alive across scene loads and reachable through the static instance. Show
 * builds a hint from a cloud prefab named after the key plus a random character, and Hide starts
 * both hide animations; when the character's hide finishes, OnCharacterHide destroys both and
 * raises OnHide. Only one hint shows at a time.
 */
using UnityEngine;

public class Hint : MonoBehaviour 
{
	public delegate void EventHandler();
	
	public static Hint instance;
	
	public event EventHandler OnHide;
	
	public GameObject fade;
	public GameObject button;
	
	public Transform container;

	private bool shown;
	private HintCloud cloud;
	private HintCharacter character;

	void Awake ()
	{
		DontDestroyOnLoad(this);
		instance = this;
		fade.SetActive(false);
		button.SetActive(false);
	}

	public void Show(string hintKey)
	{
		// A second Show while a hint is visible is ignored until the current one is hidden.
		if(shown)return;

		shown = true;
		fade.SetActive(true);

		GameObject cloudPrefab = Resources.Load<GameObject>("GUI/Hints/" + hintKey + "Cloud");
		GameObject cloudObject = Instantiate(cloudPrefab) as GameObject;
		cloudObject.name = hintKey + "Cloud";
		cloudObject.transform.SetParent(container, false);
		cloud = cloudObject.GetComponent<HintCloud>();
		button.SetActive(cloud.canHideByClick);

		// The integer range excludes its upper bound, so this picks HintCharacter1 or
		// HintCharacter2.
		int characterIndex = UnityEngine.Random.Range(1, 3);

		GameObject characterPrefab = Resources.Load<GameObject>("GUI/Hints/HintCharacter" + characterIndex);
		GameObject characterObject = Instantiate(characterPrefab) as GameObject;
		characterObject.name = "HintCharacter" + characterIndex;
		characterObject.transform.SetParent(container, false);
		characterObject.transform.localPosition = cloud.charPos;

		if(cloud.flipCharHorizontal)
		{
			characterObject.transform.localScale = new Vector3(-1, 1, 1);
		}

		character = characterObject.GetComponent<HintCharacter>();
		character.OnHide += OnCharacterHide;
	}

	public void ShowStoreForResource(ResourceKind resKind)
	{
		this.Show ("BuyResourceHint");
		character.ShowIndicators ();

		HintBuyResource resource = this.container.gameObject.GetComponentInChildren<HintBuyResource> ();
		if (resource != null) {
			resource.Init (resKind);
		}	
	}

	public void Hide()
	{
		cloud.cloudAnimator.SetBool("Hide", true);
		character.Hide();
	}
	
	void OnCharacterHide()
	{
		// Clearing shown here, not in Hide, means a new hint can only be shown after the hide
		// animation completes.
		shown = false;
		fade.SetActive(false);
		button.SetActive(false);

		character.OnHide -= OnCharacterHide;

		Destroy(character.gameObject);
		Destroy(cloud.gameObject);

		if(OnHide != null)
		{
			OnHide();
		}
	}
}

/*
 * Shows a reel reward sprite on either a UI Image or a SpriteRenderer, and fades it in or out by
 * animating shader mask properties on its material each frame. Start picks the graphic component
 * and caches its material. DelayedDisable and SetImageDeilayed fetch the material again, then run
 * the Hide or Show coroutine, which loops until the mask values pass their thresholds and then
 * raises the disappear or appear event. Update keeps the item and its count label unrotated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public delegate void ReelAnimationItemEvent();

public class ReelItemReward : MonoBehaviour{
	
	public Text countLabel;
	public ReelAnimationItemEvent OnAnimatedApearItem;
	public ReelAnimationItemEvent OnAnimatedDisapearItem;
	public RuneReelInfo _data { get; private set; }

	public Component image{ get; private set; }

	public float hideAnimSpeed = 1f;
	public float maskRangeForDisable = 6f;
	public float maskDistorRange = 9f;
	public float duration = 5f;

	private bool _hiddenState = false;
	private bool _showingState = false;
	private float _timeHide = 0f;

	public Sprite spriteTexture{
		get{ 
			if(isCanvasGraphic)
				return (image as Image).sprite;
			return (image as SpriteRenderer).sprite; }
		set{
			if(isCanvasGraphic){
				(image as Image).sprite = value;
			}else{
				(image as SpriteRenderer).sprite = value;
			} } }

	private Material _mat;

	public bool isCanvasGraphic{ get; private set; }

	public void HideCount() {
		// Toggles the label's grandparent object, so everything under it is hidden along with the
		// label.
		countLabel.transform.parent.parent.gameObject.SetActive(false);
	}

	public void ShowCount() {
		countLabel.transform.parent.parent.gameObject.SetActive(true);
	}

	private void ResetCurrentGraphicMaterial(){
		if(isCanvasGraphic)
			_mat = (image as Image).material;
		else
			_mat = (image as SpriteRenderer).material;
	}

	// Use this for initialization
	private void Start(){
		image = this.GetComponent<Image>();
		// The Image is tried first; only if it is absent is the SpriteRenderer used, and
		// isCanvasGraphic stays false.
		if(image == null)
			image = this.GetComponent<SpriteRenderer>();
		else
			isCanvasGraphic = true;

		ResetCurrentGraphicMaterial();
		// The item starts fully transparent until a sprite is set.
		UpdateAlpha(0f);
	}

	public void setGrphicMaterial(Material mat){
		if(isCanvasGraphic){
			(image as Image).material = mat;
		}else{
			(image as SpriteRenderer).material = mat;
		}
	}

	public void UpdateAlpha(float alpha){
		if (isCanvasGraphic) {
			(image as Image).color = new Color (
				(image as Image).color.r, 
				(image as Image).color.g, 
				(image as Image).color.b,
				alpha);
		} else {
			(image as SpriteRenderer).color = new Color (
				(image as SpriteRenderer).color.r, 
				(image as SpriteRenderer).color.g, 
				(image as SpriteRenderer).color.b,
				alpha);
		}
	}

	public void DelayedDisable(ReelAnimationItemEvent OnAnimEnd=null){
		_hiddenState = true;
		ResetCurrentGraphicMaterial();
		StartCoroutine(Hide());
		if(OnAnimEnd != null)
			OnAnimatedDisapearItem += OnAnimEnd;
	}

	public void SetImageImid(Sprite text) {
		spriteTexture = text;
		UpdateAlpha(1f);
	}

	public void SetImageDeilayed(Sprite text){
		_showingState = true;
		spriteTexture = text;
		ResetCurrentGraphicMaterial();
		StartCoroutine(Show());
	}

	public void UpdateData(RuneReelInfo data){
		_data = data;
		if (countLabel) {
			countLabel.text = _data.quantity.ToString ();
		}
	}

	IEnumerator Hide() {
		_timeHide = 0f;
		while(_hiddenState){
			_timeHide += Time.deltaTime;

			// With hideAnimSpeed 1, MaskRange grows as 2t and MaskDistorRange as 3t, so the
			// default thresholds of 6 and 9 are both passed once t exceeds 3 seconds.
			_mat.SetFloat("_MaskRange", _timeHide*2f*hideAnimSpeed);
			_mat.SetFloat("_MaskDistorRange", _timeHide*3f*hideAnimSpeed);

			_mat.SetFloat("_MastTexScaleX", 1f - (_timeHide/3f)* hideAnimSpeed);
			_mat.SetFloat("_MastTexScaleY", 1f - (_timeHide/4f)* hideAnimSpeed);

			yield return null;

			// The check runs after the yield, so the event fires, and alpha drops to 0, on the
			// frame after the last values are set.
			if(_mat.GetFloat ("_MaskRange") > maskRangeForDisable && _mat.GetFloat ("_MaskDistorRange") > maskDistorRange){
				_hiddenState = false;
				if(OnAnimatedDisapearItem != null) OnAnimatedDisapearItem();
				UpdateAlpha(0f);
			}
		}
	}

	IEnumerator Show() {
		float xInterp = 0f;
		float yInterp = 0f;
		float mxmR = maskRangeForDisable;
		float mxdR = maskDistorRange;
		_timeHide = 0f;
		while(_showingState){
			_timeHide += Time.deltaTime;

			// The subtracted amount is the running total time, so each frame's step grows and the
			// ranges fall faster; the loop ends once both are clamped to 0.
			_mat.SetFloat("_MaskRange", Mathf.Clamp((mxmR -= _timeHide/6f), 0f, 12f));
			_mat.SetFloat("_MaskDistorRange", Mathf.Clamp((mxdR -= _timeHide/7f), 0f, 12f));

			// The scales accumulate the same way and are held at 1 once reached.
			_mat.SetFloat("_MastTexScaleX", Mathf.Clamp((xInterp += _timeHide/3f), 0f, 1f));
			_mat.SetFloat("_MastTexScaleY", Mathf.Clamp((yInterp += _timeHide/4f), 0f, 1f));

			yield return null;

			if(_mat.GetFloat ("_MaskRange") <= 0f && _mat.GetFloat ("_MaskDistorRange") <= 0f){
				_showingState = false;
				if(OnAnimatedApearItem != null) OnAnimatedApearItem();
			}
		}
	}

	public override string ToString(){
		if(_data == null)
			return "data is null";
		return _data.ToString();
	}

	private void Update() {
		// World rotation is reset every frame, so the item and its label stay upright whatever
		// rotation the transform would otherwise pick up.
		transform.rotation = Quaternion.identity;
		countLabel.transform.rotation = Quaternion.identity;
	}
}

/*
 * Watches the canvas RectTransform size every frame and derives scale factors from it against the
 * CanvasScaler reference resolution. Awake publishes this component as the static instance and
 * caches the scaler and rect. Start records the starting size and factors, then raises
 * OnInitialization. Each Update first recomputes the factors for the chosen trace direction and
 * raises OnScaleFactorChange, then compares the size and raises OnScaleChange. Listeners get no
 * arguments and read the public properties.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

public class RescaleTracer : MonoBehaviour
{
	public static RescaleTracer instance {get; private set; }
	[SerializeField]
	private TraceDirection traceType;
	public enum TraceDirection
	{
		byWidht = 0,
		byHeight = 1,
		both = 2
	}
	private CanvasScaler _scaler;
	public float scaleFactorByWidth { get; private set; }
	public float scaleFactorByHeight { get; private set; }

	private RectTransform _scalerRect;
	private float lastWidth;
	private float lastHeight;
	private float lastScaleFactorX;
	private float lastScaleFactorY;

	private Vector2 originScreenSize;
	public float multipleScaleFactor {
		get {
			return scaleFactorByHeight * scaleFactorByWidth;
		}
	}
	public Vector2 convertedMousePosition {
		get {
			// Maps the screen-pixel mouse position to canvas units in proportion: with a 2000-wide
			// canvas on a 1000-pixel screen, mouse x 250 gives 500.
			return new Vector2 (_scalerRect.sizeDelta.x * (Input.mousePosition.x / Screen.width), _scalerRect.sizeDelta.y * (Input.mousePosition.y / Screen.height));
		}
	}
	public Vector2 actualSize {
		get {
			return _scalerRect.sizeDelta;
		}
	}

	public event rescaleEvent OnInitialization;
	public event rescaleEvent OnScaleChange;
	public event rescaleEvent OnScaleFactorChange;

	void Awake()
	{
		originScreenSize = new Vector2(Screen.width, Screen.height);
		instance = this;
		_scaler = GetComponent<CanvasScaler>();
		_scalerRect = GetComponent<RectTransform>();
	}

	void Start()
	{
		lastHeight = _scalerRect.sizeDelta.y;
		lastWidth = _scalerRect.sizeDelta.x;
		// The width factor is canvas over reference, while the height factor is reference over
		// canvas. A 1920x1080 reference on a 1920x1200 canvas gives 1 by width and 0.9 by height.
		scaleFactorByWidth = _scalerRect.sizeDelta.x / _scaler.referenceResolution.x;
		scaleFactorByHeight = _scaler.referenceResolution.y / _scalerRect.sizeDelta.y;
		// Seeding the last values here keeps the first Update from reporting a change.
		lastScaleFactorX = scaleFactorByWidth;
		lastScaleFactorY = scaleFactorByHeight;
		if(OnInitialization != null)	OnInitialization();
	}

	void ScaleFactorUpdate()
	{
		// With only one direction traced, the other factor keeps its Start value. Each axis is
		// compared on its own, so a change on both raises OnScaleFactorChange twice in one frame.
		if (traceType == TraceDirection.byWidht || traceType == TraceDirection.both) {
			scaleFactorByWidth = _scalerRect.sizeDelta.x / _scaler.referenceResolution.x;
		}

		if (traceType == TraceDirection.byHeight || traceType == TraceDirection.both) {
			scaleFactorByHeight = _scaler.referenceResolution.y / _scalerRect.sizeDelta.y;
		}
		if(scaleFactorByWidth != lastScaleFactorX)
		{
			Debug.LogFormat("scale factor was changed from {0} to {1} by width", lastScaleFactorX, scaleFactorByWidth);
			if(OnScaleFactorChange != null)				OnScaleFactorChange();
			lastScaleFactorX = scaleFactorByWidth;
		}
		if(scaleFactorByHeight != lastScaleFactorY)
		{
			Debug.LogFormat("scale factor was changed from {0} to {1} by height", lastScaleFactorY, scaleFactorByHeight);
			if(OnScaleFactorChange != null)				OnScaleFactorChange();
			lastScaleFactorY = scaleFactorByHeight;
		}
	}

	void ScaleUpdate()
	{
		if(lastHeight != _scalerRect.sizeDelta.y)
		{
			Debug.Log("Canvas height was changed");
			if(OnScaleChange != null)					OnScaleChange();
			lastHeight = _scalerRect.sizeDelta.y;
		}
		if(lastWidth != _scalerRect.sizeDelta.x)
		{
			Debug.Log("Canvas width was changed");
			if(OnScaleChange != null)					OnScaleChange();
			lastWidth = _scalerRect.sizeDelta.x;
		}
	}

	void Update ()
	{
		ScaleFactorUpdate();
		ScaleUpdate();
	}
}

/*
 * Fades the background sprite between full white and a grey tint to show or hide a storm, and
 * starts or stops every particle system under the storm root to match. DarkenBackground and
 * LighterBackground only set the colour endpoints, the fade flag and the storm state. Update then
 * advances the blend each frame until the target colour is reached. Start must have run first so
 * the renderer is cached.
 */
using UnityEngine;

public class SeaBackground : MonoBehaviour {

    public GameObject StormEffectRoot;
    
    private Color _fromColor;
    private Color _toColor;
    
    private bool _changeColor;
    private float t;

    private SpriteRenderer _spriteRenderer;

    /// <summary>
    /// Property for checking storm effect.
    /// </summary>
    /// <value>
    /// <c>true</c> if is stormed; otherwise, <c>false</c>.
    /// </value>
    public bool IsStormed { get; private set; }

    void Start () {
        _spriteRenderer = GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// Darken background.
    /// </summary>
    [ContextMenu("Show storm effect")]
    public void DarkenBackground()
    {
        _changeColor = true;
        _fromColor = new Color(1, 1, 1, 255);
        _toColor = new Color(0.5529412f, 0.5529412f, 0.5529412f, 255);
        SetStormActivity(true);
    }

    /// <summary>
    /// Lighter background.
    /// </summary>
    [ContextMenu("Hide storm effect")]
    public void LighterBackground()
    {
        _changeColor = true;
        _fromColor = new Color(0.5529412f, 0.5529412f, 0.5529412f, 255);
        _toColor = new Color(1,1,1,255);
        SetStormActivity(false);
    }

    void Update () {
	    if (_changeColor)
        {
            // t grows by elapsed seconds and Lerp clamps it to 1, so a fade takes about one
            // second. The colour then equals the target, the flag clears and t resets for the next
            // fade.
            t += Time.deltaTime;
            _spriteRenderer.color = Color.Lerp(_fromColor, _toColor, t);

            if (_spriteRenderer.color == _toColor)
            {
                _changeColor = false;
                t = 0;
            }
        }
	}

    /// <summary>
    /// Sets the storm activity.
    /// </summary>
    /// <param name="enable">If set to <c>true</c> play storm particle system.</param>
    void SetStormActivity(bool enable)
    {
        IsStormed = enable;
        ParticleSystem[] particles = StormEffectRoot.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            if (enable)
            {
                particle.Play();
            }
            else
            {
                particle.Stop();
            }
        }
    }


}

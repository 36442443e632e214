/*
 * Shows a sea boost's icon, its name and its "+quantity" buy amount, all set by UpdateForBoost. It
 * raises OnPanelHide, typed by the SeaBoostPanel delegate, when the component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void SeaBoostPanel();

public class SeaBoostInfoPanel : MonoBehaviour 
{
    public event SeaBoostPanel OnPanelHide;
    
    public Image boostIcon;
    public Text buyCount;
    public Text boostName;
    
    private SeaBoostProfile _boost;
    
    public void UpdateForBoost(SeaBoostProfile boost)
    {
        _boost = boost;
        boostIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.boosterIcon, boost.kind.ToString());
        boostName.text = ItemText.getSeaBoost((int)boost.kind);
        buyCount.text = "+" + boost.info.quantity.ToString();
    }
    
    public void OnBuyPressed()
    {
        // Needs UpdateForBoost to have run first, because _boost is only set there.
        _boost.count += (int)_boost.info.quantity;
    }
    
    private void PanelHide()
    {
        if (OnPanelHide != null)
            OnPanelHide();
    }
    
    void OnDestroy()
    {
        PanelHide();
    }
}

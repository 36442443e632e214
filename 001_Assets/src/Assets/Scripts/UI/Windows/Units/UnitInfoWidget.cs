/*
 * Shows the unit's name and a doll model loaded from Resources by icon id, rebuilding the doll
 * only when that id changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitInfoWidget : UnitInfoBaseWidget 
{	
    public Text NameTitle;    
    public Image UnitIcon;
    public Transform dollContainer;

    private GameObject doll;

    /// <summary>
    /// -1 means no doll has been built yet. This value suppresses the skin-change effect and delays
    /// the first show.
    /// </summary>
    private int lastID = -1;

    public override void UpdateView()
    {
        base.UpdateView();

        NameTitle.text = ItemText.getUnitName(_unit.Id);

		// Trace: the first call with id 5 loads the doll hidden, skips the effect and shows it 0.1
		// s later. A later call with id 5 only shows it. A call with id 7 replaces the doll and
		// adds the ChangeSkin effect.
		if (_unit.getIconId () != lastID) 
		{
			Debug.Log ("Old id: " + lastID + ", new id: " + _unit.getIconId());

			if (doll) 
			{
				GameObject.Destroy (doll);
			}
		
			GameObject doll1 = Resources.Load<GameObject> ("GUI/Windows/Units/Dolls/" + _unit.getIconId ());

            if(doll1 != null)
            {
			    doll = GameObject.Instantiate<GameObject> (doll1);                
			    doll.name = string.Empty + _unit.getIconId ();
			    doll.SetActive (false);
			    doll.transform.SetParent (dollContainer, false);

            }

			if (lastID != -1)
			{
				GameObject effect = GameObject.Instantiate<GameObject> (Resources.Load<GameObject> ("GUI/Windows/Units/Dolls/ChangeSkin"));
				effect.transform.SetParent (doll.transform, false);
			}
		}

		if (lastID == -1) 
		{
			// Invoke finds ShowDoll by its name string, so renaming that method stops the first
			// show.
			Invoke ("ShowDoll", 0.1f);
		} 
		else 
		{
			ShowDoll ();
		}

        lastID = _unit.getIconId();
    }

    private void ShowDoll()
    {
        if (doll != null)
        {
            doll.SetActive(true);
        }
    }
}

using UnityEngine;
using GameMechanics.Generators;

public class InfoPanelResourcePanelPivot : MonoBehaviour
{	public InfoPanelResourcePanelPivot()
	{
	}
	
	
	void Update()
	{
	    transform.position = InfoPanelsManager.instance.resIndicatorPos.position;
	}
}

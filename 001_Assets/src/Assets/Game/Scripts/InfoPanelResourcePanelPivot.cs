/*
 * Every frame, moves this object to the world position of the info panel manager's resource
 * indicator anchor.
 */
using UnityEngine;

public class InfoPanelResourcePanelPivot : MonoBehaviour
{	public InfoPanelResourcePanelPivot()
	{
	}
	
	
	void Update()
	{
	    transform.position = InfoPanelsManager.instance.resIndicatorPos.position;
	}
}

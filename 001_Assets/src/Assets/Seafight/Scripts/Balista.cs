/*
 * Ballista view on the ship. Run sets the arrow sprite from the arrow type and fires the "Run"
 * animator trigger, and Shot forwards to the owning ship's RunArrow.
 */
using UnityEngine;

public class Balista : MonoBehaviour {

	public Ship ship;
	public SpriteRenderer arrow;
	[HideInInspector]
	public Animator anim;

	void Start () 
	{
        anim = GetComponent<Animator>();

		// Falls back to the nearest Ship up the hierarchy when none is assigned in the inspector.
		if (!ship) { ship = GetComponentInParent<Ship>(); }
		
		if(ship == null){Debug.LogError("ship not found");}
		if(arrow == null){Debug.LogError("arrow not found");}
	}

	public void Run(ArrowType arrowType)
	{	
		arrow.sprite = SpriteLoader.instance.getSprite(SpriteType.ballistaArrow, (int)arrowType);	
		anim.SetTrigger("Run");
	}

	public void Shot()
   	{
		ship.RunArrow();
	}
}

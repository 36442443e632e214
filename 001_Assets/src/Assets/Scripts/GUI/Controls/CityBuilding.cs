/*
 * Shows a city building as normal or ruined depending on whether its profile is purchased, opens
 * the building's selection or a ruined-building info panel on click, and plays idle animations at
 * random intervals. Each building schedules an animation 5 to 15 seconds ahead, and the static
 * animationsCount caps how many buildings animate at once at four. Animators stay disabled except
 * while a state is playing, and the EffectAnimation completion callback frees the slot and
 * schedules the next one.
 */
using System;
using UnityEngine;

public class CityBuilding : BaseBuilding
{
	#region Initialize And Update
	
	bool isPlaying;
	
	Animator ruinedAnimator;
	EffectAnimation ruinedEffectAnimation;
	
	Animator normalAnimator;
	EffectAnimation normalEffectAnimation;

	InfoPanel currentInfoPanel;
	BuildingProfile currentProfile;

	/// <summary>
	/// Shared by every CityBuilding: the number of buildings whose animation is currently playing.
	/// </summary>
	private static int animationsCount = 0;
	
	public override void Start()
	{
		base.Start ();
		currentProfile = Profile.instance.GetBuildingById(id);
		
		if(ruined != null)
		{
			ruinedAnimator = ruined.GetComponent<Animator>();
			ruinedEffectAnimation = ruined.GetComponent<EffectAnimation>();
			
			if(ruinedEffectAnimation != null)
			{
				ruinedEffectAnimation.OnAnimationComplete += OnAnimationComplete;
			}
		}
		
		if(normal != null)
		{
			normalAnimator = normal.GetComponent<Animator>();
			normalEffectAnimation = normal.GetComponent<EffectAnimation>();
			
			if(normalEffectAnimation != null)
			{
				normalEffectAnimation.OnAnimationComplete += OnAnimationComplete;
			}	
		}
		
		// Animators start disabled so the building stays still until StartAnimation picks a state.
		if(ruinedAnimator != null)
		{
			ruinedAnimator.enabled = false;
		}
		
		if(normalAnimator != null)
		{
			normalAnimator.enabled = false;
		}
		
		if (currentProfile != null)
        {
			currentProfile.OnChange += OnPuchase;
        }
		
		UpdateView (false);
		UpdateSelection ();
		PlayAnimation ();
	}

	void OnPuchase(BuildingProfile building)
	{
		UpdateView(false);
	}

	protected override void OnHandleClick()
	{
		if(isNormal)
		{
			OnBuildingsSelected();
		}
		else
		{
			selectRuinedBuilding();
		}
	}
	
	/// <summary>
	/// With no time slot under this building's id the build panel is shown; while a slot exists,
	/// the rebuild time panel is shown instead.
	/// </summary>
	void selectRuinedBuilding()
	{
		if(TimeManager.instance.GetSlot(id.ToString()) == null)
		{
			currentInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("BuildingPanel", ruined.transform, false, false);
			currentInfoPanel.GetComponent<BuildingInfoPanel>().Initialize(id, transform);
		}
		else
		{
			currentInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("BuildingRebuildTimeInfo", ruined.transform, false, false);
			currentInfoPanel.GetComponent<RebuildInfoPanel>().Initialize(id);
		}
	}
	
	void OnDestroy()
	{
		if(isPlaying)
		{
			if(animationsCount > 0)
			{
				--animationsCount;
			}
			isPlaying = false;
		}
		
		if (currentProfile != null)
        {
			currentProfile.OnChange -= OnPuchase;
        }
	}
	#endregion
	
	
	#region Selection
	protected override void UpdateSelection()
	{
		normalGlow.SetActive(pressed);
		
		if(ruinedGlow != null)
		{
			ruinedGlow.SetActive(pressed);
		}
	}	
	#endregion
	
	#region Update
	
	private void UpdateView(bool animated = true)
	{
		// The ruined object is shown only when the id is positive, a ruined object exists, a
		// profile exists and that profile is not purchased.
		isNormal = (id <= 0) || (ruined == null) || currentProfile == null || currentProfile.isPurchased;
		normal.SetActive(isNormal);
		
		if(ruined != null)
		{
			ruined.SetActive(!isNormal);
		}
		
		// A playing animation belongs to the object just hidden or shown, so its slot is released,
		// animators are stopped and a new animation is scheduled.
		if(isPlaying)
		{
			if(animationsCount > 0)
			{
				--animationsCount;
			}
			isPlaying = false;
			
			if(ruinedAnimator != null)
			{
				ruinedAnimator.enabled = false;
			}
			
			if(normalAnimator != null)
			{
				normalAnimator.enabled = false;
			}
			
			PlayAnimation();
		}
	}
	#endregion
	
	
	#region Animation
	
	private void PlayAnimation()
	{
		Invoke("StartAnimation", UnityEngine.Random.Range(5f, 15f));
	}
	
	private void StartAnimation()
	{
		// At the cap of four concurrent animations this building retries after another random
		// delay instead of playing.
		if (animationsCount >= 4)
		{
			PlayAnimation();
			return;
		}

		if(!isNormal)
		{
			if(ruinedAnimator != null)
			{
				string state = ruinedEffectAnimation.states[UnityEngine.Random.Range(0, ruinedEffectAnimation.states.Length)];
				ruinedAnimator.enabled = true;
				ruinedAnimator.Play(state);
				isPlaying = true;
				++animationsCount;
			}
		}
		else
		{
			if(normalAnimator != null)
			{
				string state = normalEffectAnimation.states[UnityEngine.Random.Range(0, normalEffectAnimation.states.Length)];
				normalAnimator.enabled = true;
				normalAnimator.Play(state);
				isPlaying = true;
				++animationsCount;
			}
		}
	}
	
	private void OnAnimationComplete(EffectAnimation effectAnimation)
	{
		if (animationsCount > 0)
		{
			--animationsCount;
		}
		isPlaying = false;
		
		if(ruinedAnimator != null)
		{
			ruinedAnimator.enabled = false;
		}
		
		if(normalAnimator != null)
		{
			normalAnimator.enabled = false;
		}
		
		PlayAnimation();
	}
	#endregion
}

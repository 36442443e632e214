/*
 * Drives the hero-calling tab. A product purchase sets a flag on the tree, picks a hero at random
 * and adds it to the profile's called heroes, and the first called hero is then shown on the tree.
 * The resources scroll slides between its scene position and a point 1000 units lower using
 * HOTween, with only one tween running at a time. Events from the tree's bird, hero item and
 * poloska toggle that scroll and tell listeners whether hero buttons should be active, clearing
 * the called heroes each time. Start must run before any Show or Hide, since it records the
 * position the scroll returns to.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class HeroesHallTab : MonoBehaviour
{

    public delegate void HeroesHallTabButtonDel( bool isActivate );
    /// <summary>
    /// Raised with true when the resources scroll is inactive at the moment of a navigation update,
    /// and with false otherwise.
    /// </summary>
    public event HeroesHallTabButtonDel OnHeroButtonActivate;
    public ScrollRect resourcesScroll;
    public HeroesHallTree heroHallTree;

    /// <summary>
    /// The running slide of the resources scroll, or null once it finishes. Show and Hide kill it
    /// first so two tweens never move the same transform.
    /// </summary>
    private Tweener showTween;
    /// <summary>
    /// Target of Hide and starting point of Show: the local position 1000 units below the origin on
    /// y.
    /// </summary>
    private readonly Vector3 hiddenPosition = new Vector3( 0, -1000, 0 );
    private Vector3 shownPosition;
    private float tweenDuration = 0.3f;
    [HideInInspector]
    public bool isSmall;

    private void Start()
    {
        // The scroll can only be scrolled in the small layout.
        resourcesScroll.enabled = isSmall;
        // Taken from the scene layout, so Show always returns the scroll to where it was placed in
        // the editor. Show and Hide depend on this having run.
        shownPosition = resourcesScroll.gameObject.transform.localPosition;
        SubsribeEvents();
    }

    /// <summary>
    /// The order matters here. UpdateAllButtons clears the profile's called heroes before
    /// addHeroForKind adds the new one, so that clear does not wipe the new hero.
    /// </summary>
    public void callHeroForProduct(SimpleProduct product)
    {
        heroHallTree.CallHero();
        UpdateAllButtons();
        
        Debug.Log("callHeroForProduct: " + LitJson.JsonMapper.ToJson(product));
        addHeroForKind(product.payload.resource.kind);
    }

    private void Hide()
    {
        if ( showTween != null ) HOTween.Kill( showTween );
        TweenParms tweenParad = new TweenParms();
        tweenParad.Prop( "localPosition", hiddenPosition );
        tweenParad.Ease( EaseType.EaseInCubic );
        

        // The scroll is deactivated only on completion, so it stays active, and counts as active,
        // for the whole slide out.
        tweenParad.OnComplete( HideComplete );

        showTween = HOTween.To( resourcesScroll.transform, tweenDuration, tweenParad );
    }

    private void HideComplete()
    {
        showTween = null;
        resourcesScroll.gameObject.SetActive( false );
    }

    private void Show()
    {
        if ( showTween != null ) HOTween.Kill( showTween );
        if ( resourcesScroll.gameObject.activeSelf == false )
        {
            // An inactive scroll is placed at the hidden point before it is activated, so it
            // slides up from there instead of appearing in place.
            resourcesScroll.gameObject.transform.localPosition = hiddenPosition;
            resourcesScroll.gameObject.SetActive( true );
        }

        TweenParms tweenParad = new TweenParms();
        tweenParad.Prop( "localPosition", shownPosition );
        tweenParad.Ease( EaseType.EaseOutCubic );


        tweenParad.OnComplete( ShowComplete );

        showTween = HOTween.To( resourcesScroll.transform, tweenDuration, tweenParad );
    }

    private void ShowComplete()
    {
        showTween = null;
        resourcesScroll.gameObject.SetActive( true );
    }

    /// <summary>
    /// Adds one hero to the profile's called heroes for a resource kind. In tutorial chapter 4 it
    /// picks uniformly among heroes the player does not own whose rarity is 2 or 3. Otherwise it
    /// makes a weighted pick over all heroes, using each hero's chance for the kind.
    /// </summary>
    public void addHeroForKind(ResourceKind kind)
    {
        if (Tutorial.instance.currentChapterId == 4)
        {
            List<HeroInfo> tempHeroesForTutorial = new List<HeroInfo>();
            for (int i = 0; i < Info.heroes.Length; i++)
            {
                if (Profile.instance.GetHeroById(Info.heroes[i].id) == null)
                {
                    if (Info.heroes[i].rarity == 2 || Info.heroes[i].rarity == 3)
                        tempHeroesForTutorial.Add(Info.heroes[i]);
                }
            }

            // Random.Range with ints excludes the upper bound, so any index of the list can be
            // drawn.
            HeroInfo tempHero = tempHeroesForTutorial[UnityEngine.Random.Range(0, tempHeroesForTutorial.Count)];

            Profile.instance.AddCalledHero(tempHero);
        }
        else
        {         
            // filling array of chances
            List<float> cumulativeChances = new List<float>();
            float totalChance = 0;
            
            foreach (HeroInfo heroInfo in Info.heroes)
            {
                float thisChance = heroInfo.getChanceForResourceKind(kind);
                cumulativeChances.Add(thisChance);
                totalChance += thisChance;
            }
            
            // balancing values in all cells of chance array
            float tempChance = 0;
            // Turns the weights into a running share of the total. Example: weights 1, 3, 0 become
            // 0.25, 1.0, 1.0.
            for (int i = 0; i < Info.heroes.Length; i++)
            {
                tempChance += cumulativeChances[i] / totalChance;
                cumulativeChances[i] = tempChance;
            }
            
            // rolling chance
            float chance = UnityEngine.Random.Range(0.0f, 1.0f); // 1.0f = 100%
            
            HeroInfo tempHero = null;
            
            for (int i = 0; i < Info.heroes.Length; i++)
            {
                // The first bound at or above the roll wins. With bounds 0.25 and 1.0, a roll of
                // 0.4 picks the second hero.
                if (chance <= cumulativeChances[i])
                {
                    tempHero = Info.heroes[i];
                    break;
                }
            }
            
            // No hero is added if the roll is above every bound.
            if (tempHero != null)
                {
                    Profile.instance.AddCalledHero(tempHero);
            }
        }
    }

    /// <summary>
    /// Unsubscribes and empties the called-hero list so nothing carries over once the tab is gone.
    /// </summary>
    private void OnDestroy()
    {
        UnsubscribeEvents();
        Profile.instance.ClearCalledHeroes();
    }

    /// <summary>
    /// Relies on HeroesHallTree.Awake having already set vertoletBird from the tree.
    /// </summary>
    private void SubsribeEvents()
    {
        Profile.instance.OnCalledHeroesCountChange += OnCalledHeroesCountChange;
        heroHallTree.vertoletBird.OnHeroButtonActivate += UpdateNavigationButtons;
        heroHallTree.vertoletBird.OnHeroFlyComplete += UpdateResourceButtons;
        heroHallTree.heroItem.OnRedButtonPress += UpdateAllButtons;
        heroHallTree.GetHeroPoloska().OnPoloskaReachButton += UpdateNavigationButtons;
        heroHallTree.GetHeroPoloska().OnPoloskaComplete += UpdateResourceButtons;
    }

    private void UnsubscribeEvents()
    {
        Profile.instance.OnCalledHeroesCountChange -= OnCalledHeroesCountChange;
        heroHallTree.vertoletBird.OnHeroButtonActivate -= UpdateNavigationButtons;
        heroHallTree.vertoletBird.OnHeroFlyComplete -= UpdateResourceButtons;
        heroHallTree.heroItem.OnRedButtonPress -= UpdateAllButtons;
        heroHallTree.GetHeroPoloska().OnPoloskaReachButton -= UpdateNavigationButtons;
        heroHallTree.GetHeroPoloska().OnPoloskaComplete -= UpdateResourceButtons;
    }

    private void OnCalledHeroesCountChange(Profile profile)
    {
        UpdateList();
    }

    /// <summary>
    /// Only the first called hero is shown on the tree. An empty list leaves the current hero in
    /// place.
    /// </summary>
    private void UpdateList()
    {
        if (Profile.instance.calledHeroes.Count > 0)
        {
            heroHallTree.SetHero(Profile.instance.calledHeroes[0]);
        }
    }

    /// <summary>
    /// Hide deactivates the scroll only when its tween completes, while Show activates it at once.
    /// So the navigation update that follows always sees the scroll as active and raises false.
    /// </summary>
    private void UpdateAllButtons()
    {
        UpdateResourceButtons();
        UpdateNavigationButtons();
    }

    /// <summary>
    /// Toggles the scroll: slides it out if it is active, otherwise slides it in.
    /// </summary>
    private void UpdateResourceButtons()
    {
        if (IsResourcesScrollActive()) Hide();
        else Show();
    }

    private void UpdateNavigationButtons()
    {
        if (OnHeroButtonActivate != null) OnHeroButtonActivate(!IsResourcesScrollActive());
        // Every navigation update also empties the profile's called heroes.
        Profile.instance.ClearCalledHeroes();
    }

    /// <summary>
    /// If the scroll was hidden when the tab is disabled, both updates run, so it is brought back
    /// in.
    /// </summary>
    private void OnDisable()
    {
        if (!IsResourcesScrollActive()) UpdateAllButtons();
    }

    public void RestartHeroesTree()
    {
        heroHallTree.RestartTree();
    }
    
    private bool IsResourcesScrollActive()
    {
        return resourcesScroll.gameObject.activeSelf;
    }
}

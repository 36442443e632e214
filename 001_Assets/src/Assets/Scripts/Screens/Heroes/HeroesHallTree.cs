/*
 * Connects the hero hall's tree animation to the hero item's buttons and the window's close
 * button, mostly by setting flags on the helpToTreeAnimations component found on tree. Awake
 * resolves that helper and vertoletBird before Start subscribes to their events, and other scripts
 * use vertoletBird and GetHeroPoloska after that.
 */
using UnityEngine;

public class HeroesHallTree : MonoBehaviour
{
    public GameObject tree;
    public HeroesHallItem heroItem;
    [SerializeField]
    public managerLess4 vertoletBird;

    private helpToTreeAnimations _treeAnimationManager;

    private void Awake()
    {
        _treeAnimationManager = this.tree.GetComponent<helpToTreeAnimations>();
        // Replaces any vertoletBird set in the inspector with the component on the helper's
        // Vertolet.
        this.vertoletBird = _treeAnimationManager.Vertolet.GetComponent<managerLess4>();
    }

    private void Start()
    {
        vertoletBird.OnHeroFlyComplete += RestartTree;
        heroItem.OnGreenButtonPress += HireHero;
        heroItem.OnRedButtonPress += CancelHero;
        ScrollWindow.instance.closeButton.OnPress += CloseTree;
    }

    public HeroesHallHeroPoloska GetHeroPoloska()
    {
        return _treeAnimationManager.Poloska.GetComponent<HeroesHallHeroPoloska>();
    }

    public void CallHero()
    {
        _treeAnimationManager.pressBook = true;
    }

    public void SetHero( HeroInfo hero )
    {
        heroItem.hero = hero;
    }

    private void HireHero()
    {
        this.SetPoloskaFly(true);

        _treeAnimationManager.pressGreenBotton = true;
    }

    /// <summary>
    /// Closing the window cancels only while IsPoloskaActivated reports true; otherwise it does
    /// nothing.
    /// </summary>
    private void CloseTree( WindowRollCloseButton button )
    {
        if (_treeAnimationManager.IsPoloskaActivated())
            CancelHero();
    }

    private void CancelHero()
    {
        RestartTree();
    }

    /// <summary>
    /// Clears isFlyPoloska before asking for a restart. This runs on cancel and when the bird
    /// finishes flying.
    /// </summary>
    public void RestartTree()
    {
        this.SetPoloskaFly(false);

        _treeAnimationManager.newStartThisTreeBig = true;
    }

    private void SetPoloskaFly(bool fly)
    {
        GetHeroPoloska().isFlyPoloska = fly;
    }
}

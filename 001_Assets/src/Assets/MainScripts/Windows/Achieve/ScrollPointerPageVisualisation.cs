/*
 * Moves a cork marker between page positions as the achievement banner scroll changes page. There
 * is one static cork per page. During a jump all static corks are hidden and an animated cork
 * plays a state named after the direction and distance, starting from the previous page's cork.
 * Each scroll event records the previous and target pages and starts a coroutine that waits until
 * no jump is running. Animation start and end events come through the CageEvents behaviour's
 * Shooters entry for that state; on end the cork at the new page is shown and the entry is removed
 * after the frame.
 */
using UnityEngine;
using System.Collections;

public class ScrollPointerPageVisualisation : MonoBehaviour
{
  #region Externals
  [SerializeField]
  private AchieveBannersScroll ScrollCotroller;

  [SerializeField]
  private GameObject animatedCork;
  [SerializeField]
  private Transform AnimatedCorkRoot;
  [SerializeField]
  private GameObject[] StaticCorks;
  #endregion
  
  #region Fields
  /// <summary>
  /// Pages are 1-based; StaticCorks is read with page - 1.
  /// </summary>
  private int   currentPage = 1,
                lastPage    = 1;
  
  private Animator      corkAnimator;
  private CageEvents    corkAnimatorBehaviour;
  private bool          isJumped;
  private scrollDirection currentDirection;
  private string lastStateName;
  private int diference;

  private Coroutine jumpRoutine;
  #endregion
  // Use this for initialization
  void Start()
  {    
    corkAnimator            = animatedCork.GetComponent<Animator>();
    corkAnimatorBehaviour   = corkAnimator.GetBehaviour<CageEvents>();

    ScrollCotroller.OnFreeStart          += OnArrangeScroll;
    ScrollCotroller.OnScrollInstantComplete += OnScrollInstantComplete;
    
    animatedCork.SetActive(false);    

    for (int i = 0; i < StaticCorks.Length; i++)
    {
      // raise sorting order of renderers inside
      var renderers = StaticCorks[i].GetComponentsInChildren<Renderer>();
      for(int x =0; x<renderers.Length; x++)
      {
        // Each renderer's sorting order is raised by 50.
        renderers[x].sortingOrder += 50;
      }
      // Only the cork whose index equals the scroll controller's lastPage stays active; the rest
      // are hidden.
      if (i == ScrollCotroller.lastPage)
      {
          continue;
      }
      StaticCorks[i].SetActive(false);
    }
  }

  void OnScrollInstantComplete()
  {    
    OnArrangeScroll();
  }

  private void Jump()
  {    
    // Going from page 1 to page 3 gives diference 2, a direction equal to the sign +1 cast to
    // scrollDirection, and a state name ending in "Dif2".
    diference = Mathf.Abs(currentPage - lastPage);
    if (diference == 0)
    {     
      return;
    }
    SoundManager.instance.playEffect(SoundID.achieveCorkJump);           
    animatedCork.SetActive(true);
    AnimatedCorkRoot.position = StaticCorks[lastPage - 1].transform.position;
    corkAnimatorBehaviour = corkAnimator.GetBehaviour<CageEvents>();
    corkAnimator.speed = (1f);
    currentDirection = (scrollDirection)Mathf.Sign(currentPage - lastPage);
    
    lastStateName = currentDirection + "Dif" + diference;
    Debug.LogFormat("Jump info: current page stand - {0}, jump to page - {1},jump animation - {2}", lastPage, currentPage, lastStateName);
    
    for (int i = 0; i < StaticCorks.Length; i++)
    {
      StaticCorks[i].SetActive(false);
    }

    // The callback is registered under the state name so OnJump gets that state's start and end
    // events.
    corkAnimatorBehaviour.Shooters.Add(lastStateName, OnJump);
    corkAnimator.Play(lastStateName);

  }

  IEnumerator JumpRoutine()
  {
    while(isJumped)
    {
      yield return null;
    }
    Jump();
  }

  private void OnArrangeScroll()
  {    
    lastPage = currentPage;
    currentPage = ScrollCotroller.targetPage;
    // Only the newest target waits; a jump still waiting is dropped, but lastPage and currentPage
    // have already moved on.
    if (jumpRoutine != null)
    {
      StopCoroutine(jumpRoutine);
    }
    jumpRoutine = StartCoroutine(JumpRoutine());
  }

  private void OnJump(AnimatorEventType type)
  {
    if (type == AnimatorEventType.start)
    {
      // While isJumped is true, JumpRoutine holds off starting the next jump.
      isJumped = true;
    }
    if (type == AnimatorEventType.end)
    {
      StaticCorks[currentPage - 1].SetActive(true);
      animatedCork.SetActive(false);
      // The Shooters entry is removed at the end of the frame, not inside this callback.
      StartCoroutine(delayedListenerRemove());
      isJumped = false;
    }

  }
  IEnumerator delayedListenerRemove()
  {
    yield return new WaitForEndOfFrame();
    corkAnimatorBehaviour.Shooters.Remove(lastStateName);
  }
}

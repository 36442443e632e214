/*
 * Spins this object about its z axis, then turns it to a stop at the angle for a chosen item.
 * StartReel stores the index and count, starts spin, and then raises OnReelStart. Spin slows for
 * spinTime seconds, then involve creeps toward the target and raises OnReelFinish.
 */
using UnityEngine;
using System.Collections;

public class ActiveReelController : MonoBehaviour {
  int segSize = 45;
  public float spinSpeed = 5;
  public float spinTime;
  private float itemIndex;
  private float segCount;
  public ReelEvent OnReelStart;
  public ReelEvent OnReelFinish;
  public void StartReel(int itemIndex , int segCount)
  {
      this.itemIndex = itemIndex;
      this.segCount = segCount;
      SoundManager.instance.playEffect(SoundID.reelSpin);
      spinTime = 1.5f;

    StartCoroutine(reelSpin());
    if(OnReelStart!=null)OnReelStart(0);
  }
    IEnumerator reelSpin()
  {
    yield return StartCoroutine(spin());
  }
  IEnumerator spin()
  {
    float velocity = 0;
    float time = 0;
    while (time < spinTime)
    {
      time += Time.deltaTime;
      // Speed decays as spinSpeed / time, and each frame rotates a fixed number of degrees.
      velocity = spinSpeed / time;
      transform.Rotate(0, 0, velocity * spinSpeed);
      yield return null;
    }
      yield return StartCoroutine(involve(velocity, time));
    }
  IEnumerator involve(float currentvelocity, float currentTime)
  {
    float velocity = currentvelocity;
    float time = currentTime;
    var angle = ConvertItemIndexToSegment(itemIndex);
            

    while(Mathf.Abs(Mathf.DeltaAngle(transform.rotation.eulerAngles.z, angle)) > 0.5f)
    {
      time += Time.deltaTime;
      velocity = spinSpeed / time;
      // Wrapping into 0 to 360 caps each step at the forward distance left, so the reel stops on
      // the target.
      float remaining = Mathf.Repeat(angle - transform.rotation.eulerAngles.z, 360f);
      transform.Rotate(0, 0, Mathf.Min(spinSpeed * velocity, remaining));
      yield return null;
    }
            
            if(OnReelFinish!=null) OnReelFinish((int)itemIndex);
            yield break;
    }
  public float ConvertItemIndexToSegment(float index)
  {
    // For example, index 2 of 8 segments gives 90 degrees.
    return (index / segCount) * 360;
  }
  public int ConvertSegmentToItemNumber(int segment)
  {
    int count = 0;
    int temp = 0;
    // Counts segSize steps until reaching segment: 100 gives 3 and 0 gives 0.
    while (temp < segment)
    {
      count++;
      temp += segSize;
    }

    return count;
  }
}

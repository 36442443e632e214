/*
 * Shows the chest count in a frame for three seconds whenever the profile's chest resource
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestPanel : MonoBehaviour
{
    public Text valueLabel;

    [SerializeField]
    private RamkiController _ramkiController;

    /// <summary>
    /// Starts at -1 so the first chest event always shows the panel.
    /// </summary>
    int oldCount = -1;

    void Start ()
    {
        Profile.instance.OnResourcesChange += new ProfileResourceEventHandler(OnChestChange);
    }

    void OnChestChange (Profile profile, ResourceKind kind, int delta)
    {
        if (kind == ResourceKind.Chests)
        {
            int curCount = Profile.instance.chests;
            if (oldCount != curCount)
            {
                oldCount = curCount;
                valueLabel.text = curCount.ToString();
                _ramkiController.Show();
                // Restarting the timer keeps the panel up for three seconds after the last change.
                CancelInvoke("HidePanel");
                Invoke("HidePanel", 3f);
            }
        }
    }

    private void HidePanel()
    {
        _ramkiController.Hide();
    }

    void OnDestroy ()
    {
        // Removes the handler; the new delegate compares equal to the one added in Start because
        // it wraps the same method.
        Profile.instance.OnResourcesChange -= new ProfileResourceEventHandler(OnChestChange);
    }
}

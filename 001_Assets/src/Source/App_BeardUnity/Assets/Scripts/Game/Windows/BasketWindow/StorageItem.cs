/*
 * A storage slot button that shows a resource icon with its count, or an empty image when it holds
 * nothing. Setting info decides the empty state and switches the panel, shadow and both images to
 * match. Empty slots ignore the long-press info action.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageItem : ContextInfoButton
{
    public Transform container;
    public Image image;
    public Image emptyImage;
    public Text countLabel;
    public GameObject panel;
    public GameObject shadow;

    public StorageItemInfo info
    {
        get
        {
            return mInfo;
        }
        set
        {
            mInfo = value;
            // A slot counts as empty when it has no info or a count below 1, for example count 0
            // shows emptyImage and hides the panel, shadow and icon.
            _isEmpty = mInfo == null || mInfo.count < 1;
            panel.SetActive(!_isEmpty);
            shadow.SetActive(!_isEmpty);
            image.gameObject.SetActive(!_isEmpty);
            emptyImage.gameObject.SetActive(_isEmpty);
            if (!_isEmpty)
            {
                // The icon is loaded by the resource kind's integer value and drawn at its native
                // sprite size.
                countLabel.text = string.Empty + info.count;

                image.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int) mInfo.resourceKind);
                image.SetNativeSize();
            }
        }
    }
    public bool IsEmpty()
    {
        return _isEmpty;
    }

    private bool _isEmpty;
    private StorageItemInfo mInfo;

    public override bool ignoreScroll
    {
        get
        {
            return false;
        }
    }
    protected override void OnTimeToShowInfo()
    {
        // Empty slots do not raise OnClickTimeOut, so no info is shown for them.
        if (_isEmpty)
        {
            return;
        }
        if (OnClickTimeOut != null)
        {
            OnClickTimeOut(this);
        }
    }


    public class StorageItemInfo
    {
        public ResourceKind resourceKind;
        public int count;
        public StorageItemInfo(ResourceKind resourceKind, int count)
        {
            this.resourceKind = resourceKind;
            this.count = count;
        }
    }
}

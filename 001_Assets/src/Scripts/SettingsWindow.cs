/*
 * Settings window that localizes its reset-profile label and, after an OK/Cancel confirmation,
 * resets the saved profile and closes itself. The dialog handle is kept so that each button
 * callback can pop that dialog before clearing it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : MonoBehaviour
{
    public Text resetProfileLabel;

    Window okCancelDialog = null;

    void Start()
    {
        resetProfileLabel.text = Strings.instance["windowSettingsResetProfile"];
    }

    public void OnClose()
    {
        WindowManager.PopWindow(this.gameObject, "PopTypeClose");
    }

    public void OnResetProfile()
    {
        okCancelDialog = App.instance.windowManager.PushOkCancelDialog(Strings.instance["resetProfileConfirm"], OnResetOkClick, OnResetCancelClick);
    }

    void OnResetOkClick()
    {
        // On OK the profile is reset first, then the dialog is popped, and finally this window; on
        // Cancel only the dialog closes.
        Profile.instance.saver.Reset();
        WindowManager.PopWindow(okCancelDialog.Object, "PopTypeClose");
        okCancelDialog = null;

        WindowManager.PopWindow(this.gameObject, "PopTypeClose");
    }

    void OnResetCancelClick()
    {
        WindowManager.PopWindow(okCancelDialog.Object, "PopTypeClose");
        okCancelDialog = null;
    }
}

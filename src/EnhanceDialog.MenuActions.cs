using UnityEngine;

public partial class EnhanceDialog : MessageWindow
{
    public EnhanceDialog(sbyte displayMode)
    {
        this.displayMode = displayMode;
    }
    /// <summary>
    /// Only action ids -1, 0 and 1 do anything; any other id is ignored.
    /// </summary>
    public override void OnItemChanged(int actionId, int index)
    {
        switch (actionId)
        {
        default:
            return;
        case -1:
            GameClient.ClearOverlayState();
            return;
        // Sends the stored mode together with the chosen option, 0 or 1.
        case 0:
            GameActionSender.GetInstance().SendTwoSbyteB(displayMode, 0);
            return;
        case 1:
            GameActionSender.GetInstance().SendTwoSbyteB(displayMode, 1);
            return;
        }
    }
    // Names the message handlers use for the layouts and allocations.
    /// <summary>
    /// Called with no table when the dialog is first created; a table lays it out.
    /// </summary>
    public void LoadTableReverse(short[][] table) { if (table != null) { InitializeEmptyLabel(table); } }
    public void ShowAmountPrompt(short[][] table) { if (table != null) { InitializeEmptyLabel(table); } }
}

/*
 * Action codes for PopupMenu.OnLayoutChanged2, plus an item list and its selection.
 */
using UnityEngine;

public class QueryState {
    public const sbyte StateIdle = 0;
    public const sbyte StateActive = 1;
    public const sbyte StateDone = 2;
    public string[] Items;
    public int Count;
    public int SelectedIndex = -1;
}

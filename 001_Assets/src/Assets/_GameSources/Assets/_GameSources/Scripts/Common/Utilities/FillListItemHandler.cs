/*
 * A handler that fills list item number index through its Transform.
 */
using UnityEngine;

public delegate void FillListItemHandler(int index, Transform item);

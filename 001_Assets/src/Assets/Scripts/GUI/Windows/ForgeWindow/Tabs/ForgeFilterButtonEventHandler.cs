/// <summary>
/// Signature of ForgeFilterButton.OnSelect: the handler receives the clicked button.
/// </summary>
public delegate void ForgeFilterButtonEventHandler(ForgeFilterButton button);

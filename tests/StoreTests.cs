/*
 * Drives the running game host through HostDriver, as a player's taps would, to check the store,
 * the teeth window and the storage. Each fact starts from ToMainScreen and sets Profile resources
 * to a known amount by adding the difference. It then taps named controls and checks Profile
 * values, and often the wallet JSON saved in PlayerPrefs. The path arguments name the screen and
 * windows that each tap should leave open, and every fact closes the windows it opened before it
 * ends.
 */
using UnityEngine;
using Xunit;
using static HostDriver;

// The store, the teeth window and the storage through the host's own calls, as a player's taps.
public class StoreTests
{
    /// <summary>
    /// The arena screen with the store scroll window on top; Storage below is the same screen with
    /// the storage window instead.
    /// </summary>
    static readonly string[] Store = { "Interface/ArenaScreen", "Top/ScrollWindow/StoreWindowContentWithPages" };

    static readonly string[] Storage = { "Interface/ArenaScreen", "Top/ScrollWindow/StorageWindowContentWithPages" };

    /// <summary>
    /// The profile's resources are saved as JSON under this key, so comparing it checks what was
    /// saved, not just the values in memory.
    /// </summary>
    static string SavedWallet() { return PlayerPrefs.GetString("Profile.resources"); }

    // The main screen's storage, the player holding three runes (its first item).
    static void OpenStorageWithThreeRunes()
    {
        ToMainScreen();
        // Adding the difference gives exactly three whatever the player held before; holding 8,
        // for example, adds -5.
        Profile.instance.AddResource(ResourceKind.Runes, 3 - Profile.instance.GetResource(ResourceKind.Runes));
        Tap("ArenaScreen OnResourcesButtonClick", Storage);
    }

    [Fact]
    public void StoreItemsBuyTheirProductsWithTheWalletsTeethOrTrophies()
    {
        ToMainScreen();
        int teeth = Profile.instance.teeth, gold = Profile.instance.gold;
        Tap("ArenaScreen OnStoreButtonClick", Store); // the city's store: gold for 20 teeth, metal for 200
        Tap("Item0/buyButton tap", Store);
        Assert.Equal(teeth - 20, Profile.instance.teeth);
        Assert.Equal(gold + 100, Profile.instance.gold);
        // The saved wallet holds kn/cn pairs; the entry with kn 17 must carry the new teeth count,
        // and the entry with kn 3 must carry the new gold count.
        Assert.Contains("{\"kn\":17,\"cn\":" + (teeth - 20) + "}", SavedWallet());
        Assert.Contains("{\"kn\":3,\"cn\":" + (gold + 100) + "}", SavedWallet());
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");

        // the arena's store (its window's shop button): runes, a resource of the storage, for 10 trophies
        Profile.instance.AddResource(ResourceKind.Trophy, 10 - Profile.instance.GetResource(ResourceKind.Trophy));
        int runes = Profile.instance.GetResource(ResourceKind.Runes);
        // The window manager opens this store directly instead of through a tap.
        App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.arena);
        Tap("Item2/buyButton tap", Store);
        // The 10 trophies set above pay the 10-trophy price, which leaves 0, and the runes go up
        // by 5.
        Assert.Equal(0, Profile.instance.GetResource(ResourceKind.Trophy));
        Assert.Equal(runes + 5, Profile.instance.GetResource(ResourceKind.Runes));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void ProductThePlayerCantAffordIsRefusedToTheTeethWindowOrTheBuyResourceHint()
    {
        ToMainScreen();
        // Trophies are set to zero so that the 20-trophy offer further down cannot be afforded.
        Profile.instance.AddResource(ResourceKind.Trophy, -Profile.instance.GetResource(ResourceKind.Trophy));
        // A snapshot to show that neither refused purchase changes the saved wallet.
        string wallet = SavedWallet();
        Tap("ArenaScreen OnStoreButtonClick", Store);
        // Without enough teeth, the tap opens the teeth window as a popup while the store stays
        // open beneath it.
        Tap("Item1/buyButton tap", "Interface/ArenaScreen", "PopUp/TeethWindow", "Top/ScrollWindow/StoreWindowContentWithPages"); // 200 teeth
        TapOutside(Store); // a tap outside closes it
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");

        App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.arena);
        Tap("Item3/buyButton tap", Store); // 20 trophies
        Assert.NotNull(GameObject.Find("BuyResourceHintCloud"));
        Tap("App/button tap", Store);
        // Tapping elsewhere dismisses the hint, which must be gone within RunUntil's limit of 300.
        Assert.True(RunUntil(() => GameObject.Find("BuyResourceHintCloud") == null, 300));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
        Assert.Equal(wallet, SavedWallet());
    }

    [Fact]
    public void TeethPurchaseAnsweredUnpaidLeavesTeethAsTheyWere()
    {
        ToMainScreen();
        int teeth = Profile.instance.teeth;
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City OnAddTeethButtonClick", "Interface/City", "PopUp/TeethWindow");
        Host.Program.Send("TeethWindow/item1 buyPressed"); // 100 teeth (the data's first pack)
        // The payment is declined: the waiting hint first shows the failure text, then removes
        // itself, and the teeth count stays the same.
        Assert.True(RunUntil(() => Object.FindObjectOfType<WaitingPurchaseHint>()?.text.text == "The purchase has failed: PaymentDeclined", 300));
        Assert.True(RunUntil(() => Object.FindObjectOfType<WaitingPurchaseHint>() == null, 300));
        Assert.Equal(teeth, Profile.instance.teeth);
        TapOutside("Interface/City"); // a tap outside closes it
    }

    [Fact]
    public void StorageShowsTheResourceKindsInPagesOwnedFirstAndSellsOne()
    {
        OpenStorageWithThreeRunes();
        ScrollWindowPage[] pages = Object.FindObjectsOfType<ScrollWindowPage>();
        // 22 kinds at 12 per page gives 12 + 10, so two pages.
        Assert.Equal(2, pages.Length); // 22 kinds, 12 a page
        StorageItem first = GameObject.Find("Item0").GetComponent<StorageItem>();
        Assert.Equal(ResourceKind.Runes, first.info.resourceKind);
        Assert.Equal("3", first.countLabel.text);
        // Owned kinds come first, so the last slot, Item21, shows a kind the player does not hold.
        Assert.True(GameObject.Find("Item21").GetComponent<StorageItem>().IsEmpty());

        int gold = Profile.instance.gold;
        Tap("Item0 tap", Storage); // its sale panel: 10 gold a rune
        Tap("StorageSalePanel(Clone)/saleButton tap", Storage);
        Assert.Equal(0, Profile.instance.GetResource(ResourceKind.Runes));
        // 3 runes at 10 gold each gives 30 gold.
        Assert.Equal(gold + 30, Profile.instance.gold);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void StorageItemHeldShowsItsInfoPanelUntilThePointerIsReleased()
    {
        OpenStorageWithThreeRunes();
        Tap("Item0 press", Storage); // held past the hold time
        Assert.NotNull(GameObject.Find("StorageItemPanel(Clone)"));
        TapOutside(Storage); // the pointer's release closes it
        // The panel manager's flag also clears, not only the panel object.
        Assert.False(InfoPanelsManager.instance.IsInfoPanel);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }
}

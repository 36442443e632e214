/// <summary>
/// Image kinds numbered 0 to 9; count has the explicit value 11.
/// </summary>
public enum ImageType
{
    achievementImage = 0,
    inventoryImage = 1,
    enemyImage = 2,
    eventImage = 3,
    shopGroupImage = 4,
    bankImage = 5,
    scenePreview = 6,
    roomPreview = 7,
    room = 8,
    scene = 9,
    count = 11,
}

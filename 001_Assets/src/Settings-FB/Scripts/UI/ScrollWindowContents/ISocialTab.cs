/// <summary>
/// A tab that can be shown or hidden and is handed a SocialApi.
/// </summary>
public interface ISocialTab
{
    void SetActive(bool isActive);
    void GetSocialApi(SocialApi socialApi);
}

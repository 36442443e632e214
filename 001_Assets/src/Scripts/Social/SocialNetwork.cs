/// <summary>
/// Social networks: OK is the default 0, and FB is 1.
/// </summary>
public enum SocialNetwork
{
    OK,
    FB,
}

/// <summary>
/// Three authentication modes, numbered 0 to 2 in declaration order.
/// </summary>
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss
}

/*
 * Token action and token state codes; the state enum starts at 1, not 0.
 */
namespace Common {
    public enum EnumDatevTokenClientAction {
        None = 0,
        CreateToken = 1,
        RevokeToken = 2,
    }
    public enum EnumDatevTokenState {
        NotConfigured = 1,
        CompleteSetup = 2,
        IncorrectSetup = 3,
    }
}

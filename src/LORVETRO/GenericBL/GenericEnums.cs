/*
 * Code values held as ints: TradingMode matches User.LoginMode (0 Refresh, 1 Streaming), and
 * AuthErrorCode names logon auth codes 5 to 7.
 */
namespace LORVETRO.GenericBL
{
    public class GenericEnums
    {
        public enum TradingMode
        {
            Refresh = 0,
            Streaming = 1
        }

        public enum AuthErrorCode
        {
            PASSWORD_EXPIRING = 5,
            PASSWORD_EXPIRED = 6,
            AUTHENTICATION_FAILED_FORCE_CHNG_PWD = 7
        }
    }
}

/*
 * Declares one licence class that holds fixed integer codes and two zero-filled byte tables, each
 * 500 rows by 4 bytes, one for queries and one for responses.
 */
namespace Com.Beldador.Storage
{
    public class MedicineLicence
    {
        public const int DESIGNID = 12547;
        public const int SP_DRP_LICENCE_FULLLICENSE = 0x06000C;     // '完整使用授权'
        public const int SP_DRP_LICENCE_FULLLICENSE_EXPIRATION_DATE = 0x090009;     // '使用截止日期'
        public const int SP_DRP_LICENCE_FULLLICENSE_EXECUTION_CONTROL = 0x08000B;     // '执行操作控制'
        public const int SP_DRP_LICENCE_FULLLICENSE_TIME_TAMPER = 0x08000A;     // '时间防篡改'
        public const int SP_DRP_LICENCE_FULLLICENSE_TRIAL_PERIOD = 0x090008;     // '试用天数'
        public const int SP_NUM_OF_QR = 500;     // '答案数'
        public const int SP_LEN_OF_QR = 4;     // '答案长度'

        /// <summary>
        /// Both tables take their size from SP_NUM_OF_QR and SP_LEN_OF_QR, so row i exists in each.
        /// Every instance allocates its own copies.
        /// </summary>
        public byte[,] QUERY_SP_DRP_LICENCE_FULLLICENSE = new byte[SP_NUM_OF_QR, SP_LEN_OF_QR];

        public byte[,] RESPONSE_SP_DRP_LICENCE_FULLLICENSE = new byte[SP_NUM_OF_QR, SP_LEN_OF_QR];
    }
}

// Stand-in for the billing SDK (PayBuild): always answers unpaid ("Fail"); nothing is charged.
namespace PayBuild
{
    public delegate void PayCallBack(string result);

    public class PayBuildPayManage
    {
        public static readonly PayBuildPayManage Instance = new PayBuildPayManage();
        private bool paid;

        /// <summary>Answers at once: "Fail", or "Success" only after a test called SetAnswerForTest(true).</summary>
        public void Pay(int payId, PayCallBack callback)
        {
            callback(paid ? "Success" : "Fail");
        }

        /// <summary>Test-only: the game and the host never call it.</summary>
        public void SetAnswerForTest(bool paid)
        {
            this.paid = paid;
        }
    }
}

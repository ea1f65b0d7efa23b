// Stand-in for the Java side of UnityEngine.AndroidJavaClass (not Unity, not Android). Calls are recorded. The billing
// service com.Funny.PaymentCtl.order(code) answers unpaid: like the Java side's UnitySendMessage, "PayFaid" reaches the
// GameObject "Payment" on the next frame. Only a test's own call (PaymentAnswersPaid) makes it answer "PaySuccess".
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();

        /// <summary>For tests only: the billing service's next answers are paid.</summary>
        public static bool PaymentAnswersPaid;

        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        void Record(string methodName, object[] args)
        {
            string call = m_ClassName + "." + methodName + "(" + string.Join(",", args) + ")";
            Calls.Add(call);
            Debug.Log("[Java] " + call);
            if (m_ClassName == "com.Funny.PaymentCtl" && methodName == "order")
            {
                string answer = PaymentAnswersPaid ? "PaySuccess" : "PayFaid";
                string code = args.Length > 0 ? args[0].ToString() : "";
                Engine.PostToNextFrame(() =>
                {
                    GameObject payment = GameObject.Find("Payment");
                    if (payment != null) payment.SendMessage(answer, code, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

/*
 * Payment sends a purchase to a Java class through AndroidJavaClass and holds one pending callback
 * at a time in a static field. Pay stores the callback, refusing while one is pending, then calls
 * order with the parsed pay code. PaySuccess and PayFaid end the pending payment: success runs the
 * callback and then clears it, and failure only clears it. PayConfig adds a pay point field for
 * the inspector.
 */
using UnityEngine;

public class PayConfig :Payment {
    public int 计费点;
}
public class Payment : MonoBehaviour
{
    public delegate void PayDelegate();
    static PayDelegate mPayDelegate;

    static AndroidJavaClass javaClass = null;

    public static bool IsAndroid()
    {
        return true;
    }
    public static void Pay(string payCode, PayDelegate payDelegate)
    {
        // While a callback is pending, a second Pay call is logged and dropped.
        if (mPayDelegate == null)
        {
            mPayDelegate = payDelegate;
        }
        else
        {
            Debug.LogError("正在支付，请稍候！");
            return;
        }

        if (IsAndroid())
        {
            if (null == javaClass)
            { javaClass = new AndroidJavaClass("com.Funny.PaymentCtl"); }
            // payCode must parse as an int.
            javaClass.CallStatic("order", int.Parse(payCode));
        }
        else
        {
            PaySuccessStatic();
        }
    }
    public static void PayCancel(string payCode)
    {
        if (AndroidCaller.Instance.PaymentForCancel() == 1 && IsAndroid())
        {
            if (null == javaClass)
            { javaClass = new AndroidJavaClass("com.Funny.PaymentCtl"); }
            // A cancel sends the pay code plus 100, so 5 becomes 105, but only when
            // PaymentForCancel returns 1.
            javaClass.CallStatic("order", int.Parse(payCode) + 100);
        }
    }
    public void PaySuccess(string _s)
    {
        PaySuccessStatic();
    }
    public void PayFaid(string _s)
    {
        PayFaidStatic();
    }
    public static void PaySuccessStatic()
    {
        // The callback runs before the field is cleared, so a Pay call made inside it is refused.
        mPayDelegate();
        mPayDelegate = null;
    }
    public static void PayFaidStatic()
    {
        mPayDelegate = null;
    }
}

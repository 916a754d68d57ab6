/*
 * Runs a delegate or a MethodInfo synchronously on an element's dispatcher and hands its result
 * back to the caller. Each DoInvoke creates a new InvokeHelper instance. The private invoke method
 * runs on the dispatcher thread and stores either the return value or the caught exception in that
 * instance. After Dispatcher.Invoke returns, DoInvoke rethrows the stored exception or returns the
 * value. If the element or dispatcher is null, nothing runs and null is returned.
 */
using System.Windows;
using System.Windows.Threading;
using System.Reflection;

namespace SharedElements.Tools
{
    public sealed class InvokeHelper
    {
        private delegate void InvokeMethodDelegate(DependencyObject oElement, System.Delegate oMethod, params object[] args);
        private delegate void InvokeMethodInfoDelegate(DependencyObject oElement, System.Reflection.MethodInfo oMethod, params object[] args);

        /// <summary>
        /// This field is written on the dispatcher thread. It is read only after Dispatcher.Invoke
        /// returns, because Invoke blocks until the call ends.
        /// </summary>
        private System.Exception m_oInvokeException;
        private object m_oReturnValue;

        /// <summary>
        /// This overload takes the dispatcher separately, so it need not belong to oElement.
        /// </summary>
        public static object DoInvoke(Dispatcher oDispatcher, DependencyObject oElement, System.Delegate oMethod, params object[] args)
        {
            InvokeHelper oInvokeHelper = new InvokeHelper();

            if((oDispatcher != null) && (oElement != null))
            {
                oDispatcher.Invoke(new InvokeMethodDelegate(oInvokeHelper.InvokeMethod), oElement, oMethod, args);
            }

            if(oInvokeHelper.InvokeException != null)
            {
                // Exceptions from reflection calls usually arrive wrapped in a
                // TargetInvocationException. Using throw on the stored exception replaces its
                // stack trace with this point.
                throw oInvokeHelper.InvokeException;
            }

            return oInvokeHelper.ReturnValue;
        }

        public static object DoInvoke(FrameworkElement oElement, System.Delegate oMethod, params object[] args)
        {
            InvokeHelper oInvokeHelper = new InvokeHelper();

            if (oElement != null)
            {
                oElement.Dispatcher.Invoke(new InvokeMethodDelegate(oInvokeHelper.InvokeMethod), oElement, oMethod, args);
            }

            if (oInvokeHelper.InvokeException != null)
            {
                throw oInvokeHelper.InvokeException;
            }

            return oInvokeHelper.ReturnValue;
        }


        public static object DoInvoke(FrameworkElement oElement, System.Reflection.MethodInfo oMethod, params object[] args)
        {
            InvokeHelper oInvokeHelper = new InvokeHelper();

            if (oElement != null)
            {
                oElement.Dispatcher.Invoke(new InvokeMethodInfoDelegate(oInvokeHelper.InvokeMethodInfo), oElement, oMethod, args);
            }

            if (oInvokeHelper.InvokeException != null)
            {
                throw oInvokeHelper.InvokeException;
            }

            return oInvokeHelper.ReturnValue;
        }

        private void InvokeMethod(DependencyObject oElement, System.Delegate oMethod, params object[] args)
        {
            try
            {
                // A delegate bound to a target runs on that target; otherwise its MethodInfo is
                // used with oElement as the target, so the method must be callable on oElement or
                // be static.
                m_oReturnValue = (oMethod.Target != null) ? oMethod.DynamicInvoke(args) : oMethod.Method.Invoke(oElement, args);
            }
            catch (System.Exception e)
            {
                m_oInvokeException = e;
            }
        }

        private void InvokeMethodInfo(DependencyObject oElement, System.Reflection.MethodInfo oMethod, params object[] args)
        {
            try
            {
                // An instance method needs oElement to be of its declaring type. For a static
                // method, the target is ignored.
                m_oReturnValue = oMethod.Invoke(oElement, args);
            }
            catch (System.Exception e)
            {
                m_oInvokeException = e;
            }
        }

        public System.Exception InvokeException
        {
            get { return m_oInvokeException; }
        }

        public object ReturnValue
        {
            get { return m_oReturnValue; }
        }
    }
}

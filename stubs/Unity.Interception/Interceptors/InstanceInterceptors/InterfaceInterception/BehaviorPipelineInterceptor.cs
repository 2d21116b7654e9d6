// Stand-in for Unity.Interception's behaviour pipeline: runs the behaviours in order around the target call.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Castle.DynamicProxy;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;

namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    internal class BehaviorPipelineInterceptor : IInterceptor
    {
        private readonly IList<IInterceptionBehavior> _behaviors;

        public BehaviorPipelineInterceptor(IList<IInterceptionBehavior> behaviors)
        {
            _behaviors = behaviors;
        }

        /// <summary>
        /// An exception of the target, or one a behaviour returns, reaches the caller as thrown.
        /// </summary>
        public void Intercept(IInvocation invocation)
        {
            var input = new MethodInvocation(invocation);
            IMethodReturn result = GetStep(0, invocation)(input, null);
            if (result.Exception != null)
            {
                ExceptionDispatchInfo.Capture(result.Exception).Throw();
            }

            invocation.ReturnValue = result.ReturnValue;
        }

        /// <summary>
        /// Step i runs behaviour i with a getNext that yields step i + 1, whatever getNext the caller
        /// passes on; the step after the last behaviour calls the target.
        /// </summary>
        private InvokeInterceptionBehaviorDelegate GetStep(int position, IInvocation invocation)
        {
            if (position < _behaviors.Count)
            {
                return (input, getNext) => _behaviors[position].Invoke(input, () => GetStep(position + 1, invocation));
            }

            return (input, getNext) =>
            {
                try
                {
                    invocation.Proceed();
                    return input.CreateMethodReturn(invocation.ReturnValue);
                }
                catch (Exception exception)
                {
                    return input.CreateExceptionMethodReturn(exception);
                }
            };
        }
    }
}

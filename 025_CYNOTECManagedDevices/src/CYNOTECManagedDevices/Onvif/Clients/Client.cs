/*
 * Runs calls against one wrapped service instance and turns each outcome into a cacheable response
 * whose lifetime depends on how the call went. Initialize and SetHeaders pass straight through to
 * that instance. Each Execute call goes through ExecuteService, which times the call and captures
 * either the result or the exception instead of letting it escape. Execute then decides whether to
 * rethrow the captured exception or to return it with a shorter expiry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Logging;


namespace CYNOTECManagedDevices.Onvif.Clients
{
    [DebuggerDisplay("Type = {typeof(TService)} Service = {_service}")]
    internal abstract class Client<TService> : IClient
        where TService : IClient, new()
    {
        /// <summary>
        /// A single instance is created with the client and reused by every Execute call, so
        /// settings applied through Initialize and SetHeaders carry over to all later calls.
        /// </summary>
        private readonly TService _service = new TService();

        public void Initialize(string servicePath, NetworkConfig networkConfig, ClientConfig clientConfig)
        {
            _service.Initialize(servicePath, networkConfig, clientConfig);
        }

        public void SetHeaders(IList<AddressHeader> addressHeaders)
        {
            _service.SetHeaders(addressHeaders);
        }

        public CacheableResponse<TResult> Execute<TResult>(Func<TService, TResult> serviceMethod, bool required = false)
        {
            // A successful response is kept for 24 hours. With required set, any failure is
            // rethrown.
            CacheableResponse<TResult> response = ExecuteService(serviceMethod);

            if (response.IsSuccess)
            {
                response.AbsoluteExpiration = DateTimeOffset.Now.AddHours(24);
                return response;
            }

            if (required)
                throw response.Exception;

            // A tolerated failure is kept for only 5 minutes. The exceptions are a WebException
            // that carries no response and an unauthorized ONVIF fault, which are both rethrown,
            // and a not-supported fault, which is kept for 2 hours.
            response.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(5);

            var wex = response.Exception as WebException;
            if (wex != null && wex.Response == null)
                throw response.Exception;

            var onvifException = response.Exception as OnvifFaultException;
            if (onvifException != null && MessageFaultHelper.IsUnauthorized(onvifException.Code))
                throw response.Exception;

            if (onvifException != null && MessageFaultHelper.IsNotSupported(onvifException.Code))
                response.AbsoluteExpiration = DateTimeOffset.Now.AddHours(2);

            return response;
        }

        private CacheableResponse<TResult> ExecuteService<TResult>(Func<TService, TResult> serviceMethod)
        {
            // Every exception is caught here, so a failure reaches Execute as a response with
            // Exception set and Value left unassigned. Elapsed is recorded in both cases.
            var sw = Stopwatch.StartNew();
            try
            {
                var result = serviceMethod(_service);
                Logger.Default.LogTrace("executed {0}.{1} in {2} {3}", typeof(TService).Name, serviceMethod.Method.Name, sw.Elapsed, typeof(TResult).Name);
                return new CacheableResponse<TResult> { Value = result, Elapsed = sw.Elapsed };
            }
            catch (Exception ex)
            {
                Logger.Default.LogTrace(ex, "failed {0}{2} in {1}", serviceMethod.Method.Name, sw.Elapsed, typeof(TResult).Name);
                return new CacheableResponse<TResult> { Exception = ex, Elapsed = sw.Elapsed };
            }
        }
    }
}

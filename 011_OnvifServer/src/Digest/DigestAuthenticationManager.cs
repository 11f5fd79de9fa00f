/*
 * Implements server-side HTTP Digest authentication. NewDigestChallange issues a nonce and opaque
 * and records a Session under that nonce. FindDigestHeaderValue pulls the Digest parameters out of
 * the Authorization header. AuthenticateRequest first checks the response hash against the user's
 * HA1 from the event handler, then checks the session's opaque, expiry and nonce count, and
 * refreshes its timestamp. The nonce table is shared state guarded by _lock, and expired sessions
 * are purged at most once per check interval whenever a nonce is looked up or added. A request can
 * only pass with a nonce this instance issued, so a challenge must come first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

using OnvifServer.Utility;

namespace OnvifServer.Digest
{
    // https://en.wikipedia.org/wiki/Digest_access_authentication

    internal class DigestAuthenticationManager
    {
        private NonceGenerator _nonceGenerator;
        private OpaqueGenerator _opaqueGenerator;
        private readonly DigestQop _defaultDigestQop;
        private readonly DigestAlgorithm _digestAlgorithm;
        /// <summary>
        /// Minimum seconds between sweeps of the nonce table; the short constructor uses 5.
        /// </summary>
        private readonly int _checkIntervalSeconds;
        /// <summary>
        /// Seconds after the last Touch at which a session counts as stale; the short constructor
        /// uses 60.
        /// </summary>
        private readonly int _expirationIntervalSeconds;
        private readonly int _serverId;
        private readonly IOnvifServerManagerEventHandler _server;
        private MD5Encoder _md5Encoder = new();
        private object _lock = new();
        private Users _users = new(null);
        /// <summary>
        /// Sessions keyed by the issued nonce string; read and changed only while _lock is held.
        /// </summary>
        private Dictionary<string, Session> _nonces = [];
        /// <summary>
        /// Set at construction, so the first sweep waits a full check interval.
        /// </summary>
        private DateTime _outdatedCheckTimestamp = DateTime.UtcNow;

        public DigestAuthenticationManager(int serverId,
            IOnvifServerManagerEventHandler server,
            DigestQop defaultDigestQop,
            DigestAlgorithm digestAlgorithm)
            : this(serverId, server, defaultDigestQop, digestAlgorithm, 5, 60)
        {
        }

        public DigestAuthenticationManager(int serverId,
            IOnvifServerManagerEventHandler server,
            DigestQop defaultDigestQop,
            DigestAlgorithm digestAlgorithm,
            int checkIntervalSeconds,
            int expirationIntervalSeconds)
        {
          _serverId = serverId;
          _server = server;
          // The nonce and opaque generators share this manager's single MD5Encoder instance.
          _nonceGenerator = new NonceGenerator(_privateKeyForNonce, _md5Encoder);
          _opaqueGenerator = new OpaqueGenerator(_md5Encoder);
          _defaultDigestQop = defaultDigestQop;
          _digestAlgorithm = digestAlgorithm;
          _checkIntervalSeconds = checkIntervalSeconds;
          _expirationIntervalSeconds = expirationIntervalSeconds;
        }

        public void SetUsers(Users users)
        {
          _users = users;
        }

        /// <summary>
        /// Returns null for an unknown nonce. A known session has its staleness re-evaluated first
        /// and is still returned even if the sweep that follows removes it, so the caller can
        /// report it as stale. The caller must hold _lock.
        /// </summary>
        private Session LookupNonce(string nonce)
        {
            if (!_nonces.TryGetValue(nonce, out Session digestSession))
            {
                digestSession = null;
            }
            else
            {
                digestSession.UpdateStale(_expirationIntervalSeconds);
            }

            MaybeRemoveOutdatedNonces();
            return digestSession;
        }

        /// <summary>
        /// Sweeps only when at least _checkIntervalSeconds have passed since the last sweep. Stale
        /// keys are collected first and removed afterwards, because a Dictionary cannot be modified
        /// while it is being enumerated. The caller must hold _lock.
        /// </summary>
        private void MaybeRemoveOutdatedNonces()
        {
            DateTime dateTimeNow = DateTime.UtcNow;
            if ((dateTimeNow - _outdatedCheckTimestamp).TotalSeconds < _checkIntervalSeconds)
            {
                return;
            }

            List<string> outdatedKeyList = [];
            foreach (KeyValuePair<string, Session> pair in _nonces)
            {
                Session session = pair.Value;
                session.UpdateStale(_expirationIntervalSeconds);
                if (session.IsStale)
                {
                    outdatedKeyList.Add(pair.Key);
                }
            }

            foreach (string key in outdatedKeyList)
            {
                _nonces.Remove(key);
            }

            _outdatedCheckTimestamp = dateTimeNow;
        }

        /// <summary>
        /// Returns null when the header is absent or cannot be parsed, or when its scheme is not
        /// exactly "Digest" (the comparison is case-sensitive).
        /// </summary>
        public DigestHeader FindDigestHeaderValue(WebHeaderCollection headers)
        {
            string headerValueStr = headers.Get(HttpRequestHeader.Authorization.ToString()); 
            if (string.IsNullOrEmpty(headerValueStr))
            {
                return null;
            }

            if (!System.Net.Http.Headers.AuthenticationHeaderValue.TryParse(headerValueStr, out var headerValue))
            {
                return null;
            }

            if (headerValue.Scheme != AuthenticationSchemes.Digest.ToString())
            {
                return null;
            }

            return DigestHeader.Parse(headerValue.Parameter);
        }

        /// <summary>
        /// Method is set before validation because HA2 hashes the method with the URI. stale
        /// becomes true only when the hash matched and the nonce is known but expired.
        /// </summary>
        public bool AuthenticateRequest(string httpMethod, DigestHeader digestHeader, out bool stale)
        {
            stale = false;
            digestHeader.Method = httpMethod;

            // The hash check runs before the session lookup and outside the lock.
            if (!ValidateDigest(digestHeader))
            {
                return false;
            }

            lock (_lock)
            {
                Session digestSession = LookupNonce(digestHeader.Nonce);
                if (digestSession == null)
                {
                    return false;
                }

                if (digestSession.Opaque != digestHeader.Opaque)
                {
                    return false;
                }

                if (digestSession.IsStale)
                {
                    stale = true;
                    return false;
                }

                if (!ValidateNonceCount(in digestHeader, digestSession))
                {
                    return false;
                }

                // A successful request restarts this session's expiry window from now.
                digestSession.Touch();
            }

            return true;
        }

        /// <summary>
        /// Nonce and opaque are both derived from the remote address. Expected nonce count 1 is
        /// recorded only for qop auth or auth-int.
        /// </summary>
        public DigestHeader NewDigestChallange(string remoteIpAddress)
        {
            DigestHeader digestHeader = new();

            digestHeader.Realm = _realm;
            digestHeader.Nonce = _nonceGenerator.Generate(remoteIpAddress);
            digestHeader.Qop = _defaultDigestQop;
            digestHeader.Opaque = _opaqueGenerator.Generate(remoteIpAddress);

            Session digestSession = new(digestHeader.Opaque);
            if (digestHeader.Qop == DigestQop.Auth || digestHeader.Qop == DigestQop.Auth_int)
            {
                digestSession.ExpectedNonceCount = 1;
            }

            // Dictionary.Add throws if an identical nonce string is already stored.
            AddNewSession(digestHeader.Nonce, digestSession);

            return digestHeader;
        }

        private void AddNewSession(string nonce, Session digestSession)
        {
            lock (_lock)
            {
                MaybeRemoveOutdatedNonces();
                _nonces.Add(nonce, digestSession);
            }
        }

        /// <summary>
        /// Requests without qop auth or auth-int skip the count check. Otherwise nc is parsed as
        /// hexadecimal, so "0000000a" gives 10, and an unparsable value fails.
        /// </summary>
        private bool ValidateNonceCount(in DigestHeader digestHeader, Session digestSession)
        {
            if (digestHeader.Qop != DigestQop.Auth && digestHeader.Qop != DigestQop.Auth_int)
            {
                return true;
            }

            if (!uint.TryParse(digestHeader.NonceCounter, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint nc))
            {
                return false;
            }

            return digestSession.ValidateNonceCount(nc);
        }

        /// <summary>
        /// Fails for an unknown user, for auth-int, and for any qop outside Default, Auth and
        /// Auth_int. The second string returned by FindUser is used directly as HA1.
        /// </summary>
        private bool ValidateDigest(DigestHeader digestHeader)
        {
            string userName = digestHeader.UserName;
            bool userFound = _server.FindUser(_serverId, userName, out _, out string ha1);
            if (!userFound)
            {
                return false;
            }

            if (digestHeader.Qop == DigestQop.Auth_int)
            {
                // Conditionally unsupported, because there is no convenient mechanism to get body
                return false;
            }

            // HA2 is MD5 of "method:uri", for example "GET:/onvif/device_service".
            string ha2 = _md5Encoder.Encode(string.Format(CultureInfo.InvariantCulture, "{0}:{1}", digestHeader.Method, digestHeader.Uri));
            bool responseMatch = false;

            if (digestHeader.Qop == DigestQop.Default)
            {
                // RFC 2069 standard
                // response = MD5( HA1 ":" nonce ":" HA2 )

                string expectedResponse = _md5Encoder.Encode(string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}",
                    ha1, digestHeader.Nonce, ha2));

                responseMatch = digestHeader.Response == expectedResponse;
            }
            else if (digestHeader.Qop == DigestQop.Auth || digestHeader.Qop == DigestQop.Auth_int)
            {
                // RFC 2617 standard
                // response = MD5( HA1 ":" nonce ":" NC ":" cnonce ":" QOP ":" HA2 )

                string expectedResponse = _md5Encoder.Encode(string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}:{4}:{5}",
                    ha1, digestHeader.Nonce, digestHeader.NonceCounter, digestHeader.Cnonce, digestHeader.Qop.ToString().ToLower(CultureInfo.InvariantCulture), ha2));

                // The expected hash uses qop lower-cased, so Auth contributes "auth" to the hashed
                // string.
                responseMatch = digestHeader.Response == expectedResponse;
            }
            else
            {
                return false;
            }

      return responseMatch;
        }

        private static readonly string _realm = "CMSSystem";
        private static readonly string _privateKeyForNonce = "<nonce-private-key>";

        /// <summary>
        /// Per-nonce state: the opaque issued with the nonce, the last-use time that drives expiry,
        /// and a window of nonce counts already accepted.
        /// </summary>
        private class Session
        {
            public int ExpectedNonceCount;
            private SortedSet<uint> _usedNonceCount = new();
            private DateTime _touchTimestamp;

            public Session(string opaque, DateTime dt)
            {
                Opaque = opaque;
                _touchTimestamp = dt;
            }

            public Session(string opaque)
            {
                Opaque = opaque;
                Touch();
            }

            public void Touch()
            {
              _touchTimestamp = DateTime.UtcNow;
            }

            /// <summary>
            /// Accepts each nc at most once and rejects any nc below the smallest remembered one.
            /// Only the 100 highest accepted counts are kept. After accepting 1 through 101, the
            /// value 1 is dropped, and a replayed 1 is then rejected as lower than 2.
            /// </summary>
            public bool ValidateNonceCount(uint nc)
            {
                if (nc >= uint.MaxValue)  // nc == ffffffff == 4294967295
                {
                    _usedNonceCount.Clear();
                    return false; // nc must not exceed this value
                }

                if (_usedNonceCount.Contains(nc))
                {
                    return false; // nc has to be unique for each request
                }

                if (_usedNonceCount.Count > 0 && nc < _usedNonceCount.First())
                {
                    return false; // nc must not be lower than the oldest remembered value
                }

                _usedNonceCount.Add(nc);

                const int maxUsedNonceCountSize = 100;
                while (_usedNonceCount.Count > maxUsedNonceCountSize)
                {
                    uint nonceToRemove = _usedNonceCount.First();
                    _usedNonceCount.Remove(nonceToRemove);
                }

                return true;
            }
            public string Opaque { get; set; }
            public DateTime TouchTimestamp
            {
                get
                {
                    return _touchTimestamp;
                }
            }
            public bool IsStale { get; set; }

            /// <summary>
            /// Staleness only ever goes one way: once set, IsStale is never cleared, not even by
            /// Touch.
            /// </summary>
            public void UpdateStale(int expirationIntervalSeconds)
            {
                if (IsStale)
                {
                    return;
                }

                if ((DateTime.UtcNow - TouchTimestamp).TotalSeconds >= expirationIntervalSeconds)
                {
                    IsStale = true;
                }
            }
        }
    }
}

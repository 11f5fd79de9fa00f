/*
 * Maps search tokens to search kinds in a thread-safe dictionary that compares tokens ordinally,
 * so case matters. Blank tokens throw on register and are ignored on lookup and removal.
 */
using System;
using System.Collections.Concurrent;

namespace OnvifServer
{
  /// <summary>
  /// Registry mapping a search token to the search kind.
  /// </summary>
  internal sealed class SearchSessionRegistry
  {
    private readonly ConcurrentDictionary<string, SearchTokenKind> _map =
      new ConcurrentDictionary<string, SearchTokenKind>(StringComparer.Ordinal);

    public void Register(string token, SearchTokenKind kind)
    {
      if (string.IsNullOrWhiteSpace(token))
        throw new ArgumentException("Token is required.", nameof(token));
      // Registering a token that already exists replaces its kind.
      _map[token] = kind;
    }

    public bool TryResolve(string token, out SearchTokenKind kind)
    {
      // On a miss the out value is Recording, so callers must check the return value rather than
      // the kind.
      kind = SearchTokenKind.Recording;
      if (string.IsNullOrWhiteSpace(token))
        return false;
      return _map.TryGetValue(token, out kind);
    }

    public void Unregister(string token)
    {
      if (string.IsNullOrWhiteSpace(token))
        return;
      _map.TryRemove(token, out _);
    }
  }
}

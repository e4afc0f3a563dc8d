// Stand-in for the match server of network matches: it accepts each request and sends the state
// straight back.
using System;

public static class MatchServer
{
	public static void Send<T>(T state, Action<T> reply) => reply(state);
}

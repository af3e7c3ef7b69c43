/*
 * Describes a typed request: building the WWW call, parsing web or local responses, choosing read
 * or write, caching on failure, and producing JSON.
 */
using UnityEngine;

public enum QueryType { Read, Write };

public interface IGetRequest<T>
{
	WWW Request(string root);

	string WWWRequestString{ get; }

	T ParseWWWResponse(string responseString);

	bool CacheOnFail { get; }

	T ParseLocalResponse(string responseString);

	QueryType Type { get; }

	string JSONString( T existing );
}

/// <summary>
/// Declares logging hooks for raw data and for each request's start, success and failure.
/// </summary>
interface IGALogger
{
	void log( string data );
	void logStartRequest( string url );
	void logSuccessfulRequest( string url );
	void logFailedRequest( string url, string error );
}

using UnityEngine;

/// <summary>
/// Declares success and error callbacks for typed requests, and the error kinds passed to them.
/// </summary>
public delegate void TemplateDelegate<T>(T response);
public delegate void ErrorDelegate<T>(ErrorId errorId, IGetRequest<T> failedRequest);

public enum ErrorId
{
	Timeout,
	UnknownError
}

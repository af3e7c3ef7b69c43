using UnityEngine;

public delegate void TemplateDelegate<T>(T response);
/// <summary>
/// The second argument is the failed request object, not a text message.
/// </summary>
public delegate void ErrorDelegate<T>(ErrorId errorId, IGetRequest<T> errorMessage);

public enum ErrorId
{
	Timeout,
	UnknownError
}

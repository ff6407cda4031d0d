/*
 * Callback shape receiving a response body, status code and error string.
 */
namespace DeltaDNA
{

    public delegate void EngageResponse(string response, int statusCode, string error);

}

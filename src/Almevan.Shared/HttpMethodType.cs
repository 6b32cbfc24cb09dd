/*
 * HTTP verbs passed to requests such as SendRestRequest: GET, POST, PUT, PATCH and DELETE.
 */
namespace Almevan.Shared
{
    public enum HttpMethodType
    {
        Get,
        Post,
        Put,
        Patch,
        Delete
    }
}

namespace Almevan.Shared
{
    public enum ErrorType
    {
        User,
        Admin,
        Technician
    }
}

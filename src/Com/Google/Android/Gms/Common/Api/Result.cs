/*
 * Declares the result contract, which exposes only a status accessor.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}

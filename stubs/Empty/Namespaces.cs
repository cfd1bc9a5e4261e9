// Stand-ins for GoogleMobileAds.Api and FacebookExtention: the scripts only name them in `using`,
// so each holds one internal marker type that makes the namespace exist.
namespace GoogleMobileAds.Api
{
    internal static class Marker { }
}

namespace FacebookExtention
{
    internal static class Marker { }
}

// Stand-in for EasyMobile.AdLocation (Easy Mobile ad service): where an ad was shown.
namespace EasyMobile
{
    public class AdLocation
    {
    }
}

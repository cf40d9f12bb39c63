// Stand-in for EasyMobile.RewardedAdNetwork (Easy Mobile ad service): there is no ad network here.
namespace EasyMobile
{
    public enum RewardedAdNetwork
    {
        None
    }
}

// Stand-in for a spin-wheel plug-in's reward type (third-party, not rebuilt here).
namespace GameSlyce
{
    public enum RewardType
    {
        Coins,
        Surprize
    }
}

// Stand-in for bl_Guidance (UI HUD Text asset): the way a floating text moves.
public enum bl_Guidance
{
    Up
}

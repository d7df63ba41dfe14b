public class CBattleWorkCamMngr
{
}

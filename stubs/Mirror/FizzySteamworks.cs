// Stand-in for the FizzySteamworks transport (Mirror over Steam networking): a component that names the transport; Steam is not running here, so it reaches no other machine.
namespace Mirror.FizzySteam
{
    public class FizzySteamworks : Transport { }
}

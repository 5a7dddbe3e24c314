namespace TanksMod.Modules.Components.Toggles.ExtraStateMachines.TankController
{
}

namespace TanksMod.Modules.Components.XTRA
{
}

namespace TanksMod.Modules.Components.Shotgun
{
}

namespace TanksMod.Modules.Controllers
{
}

// FormClientAutoUpdater imports Ixmelix.IxmelixBaseDLL for OS.IsWindowsServer. Inside namespace
// ClientAutoUpdater that name binds to ClientAutoUpdater.OS (Form1.cs), so the namespace only has
// to exist here.
namespace Ixmelix.IxmelixBaseDLL
{
}

/*
 * Names the installer's wizard steps in their order.
 */
namespace DoctorsOfficeInstaller
{

    public enum TabPages { Intro, License, Server, Components, DoctorsConfig, MainInstall, Misc, End}

}

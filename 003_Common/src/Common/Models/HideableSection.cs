/*
 * Byte-backed enum naming tabs and sections, with implicit values 0 through 6 in declaration
 * order.
 */
namespace Common.Models
{
    public enum HideableSection : byte
    {
        ComputersTab,
        AdministrationTab,
        LicenseTab,
        UnattendedSection,
        ReportingSection,
        ComputerInformationSection,
        CustomizationSection
    }
}

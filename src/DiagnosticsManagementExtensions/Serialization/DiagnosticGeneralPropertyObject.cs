/*
 * Implements the general diagnostic property flags as integers kept in one settings section,
 * reading through one settings object and writing through another. Each property has its own key
 * in SectionNameGeneralProperties and its own default, which is passed to ReadInt32 on every read.
 * Long names, decimal radix, protocol/physical type info and hex service default to 1; the rest
 * default to 0. The protocol/physical and hex service flags are read-only and throw
 * NotSupportedException when set.
 */
using System;

using torneTec.Common.Configuration;
using torneTec.DiagnosticsInterfaces;


namespace torneTec.DiagnosticsManagementExtensions.Serialization;

public class DiagnosticGeneralPropertyObject : IDSCDiagnosticGeneralPropertyObject
{
    private const string SectionNameGeneralProperties = "DiagnosticManagementGeneralProperties";
    private const string UseLongNameSectionName = "DiagnosticManagementUseLongName";
    private const string UseShortNameSectionName = "DiagnosticManagementUseShortName";
    private const string UseHexRadixSectionName = "DiagnosticManagementUseHexRadix";
    private const string UseDecRadixSectionName = "DiagnosticManagementUseDecRadix";
    private const string UseBinRadixSectionName = "DiagnosticManagementUseBinRadix";
    private const string UseShowPathSectionName = "DiagnosticManagementUseShowPath";
    private const string UseProtPhysSectionName = "DiagnosticManagementUseProtPhysTypeInfo";
    private const string ShowHexServiceSectionName = "DiagnosticManagementShowHexService";
    private readonly IReadSettings readSettings;
    private readonly IWriteSettings writeSettings;

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagnosticGeneralPropertyObject"/> class.
    /// </summary>
    /// <param name="readSettings">The read settings.</param>
    /// <param name="writeSettings">The write settings.</param>
    public DiagnosticGeneralPropertyObject(IReadSettings readSettings, IWriteSettings writeSettings)
    {
        this.readSettings = readSettings;
        this.writeSettings = writeSettings;
    }

    /// <summary>
    /// With nothing stored, UseLongNames reads 1 and UseShortNames 0, and UseDecRadix reads 1 with
    /// the other radix flags 0. A fresh configuration therefore reads as long names in decimal.
    /// </summary>
    public int UseLongNames { get => ReadSection(UseLongNameSectionName, 1); set => WriteSection(UseLongNameSectionName, value); }

    public int UseShortNames { get => ReadSection(UseShortNameSectionName, 0); set => WriteSection(UseShortNameSectionName, value); }

    public int UseHexRadix { get => ReadSection(UseHexRadixSectionName, 0); set => WriteSection(UseHexRadixSectionName, value); }

    public int UseDecRadix { get => ReadSection(UseDecRadixSectionName, 1); set => WriteSection(UseDecRadixSectionName, value); }

    public int UseBinRadix { get => ReadSection(UseBinRadixSectionName, 0); set => WriteSection(UseBinRadixSectionName, value); }

    public int UsePathInfo { get => ReadSection(UseShowPathSectionName, 0); set => WriteSection(UseShowPathSectionName, value); }

    public int UseProtPhysTypeInfo { get => ReadSection(UseProtPhysSectionName, 1); set => throw new NotSupportedException(); }

    public int ShowHexService
    {
        get => ReadSection(ShowHexServiceSectionName, 1);
        set => throw new NotSupportedException();
    }

    /// <summary>
    /// Nothing is cached, so every property get or set goes straight to the settings store.
    /// </summary>
    private int ReadSection(string name, int defaultValue)
    {
        return readSettings.ReadInt32(SectionNameGeneralProperties, name, defaultValue);
    }

    private void WriteSection(string name, int value)
    {
        writeSettings.WriteInt32(SectionNameGeneralProperties, name, value);
    }
}

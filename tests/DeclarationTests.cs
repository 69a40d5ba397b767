/*
 * Checks how the framework's declaration types read their input back. Text booleans,
 * SettingAttribute normalization for each unit, ComponentAttribute fields and the Generations
 * values are covered. The attributes on this assembly are read back through reflection. The other
 * setting cases are built through one helper that varies only the unit, range and default. Each
 * assertion pairs a raw range or default with its normalized text, so the expected strings
 * document the rules for limits, steps and defaults.
 */
using System;
using System.Linq;
using System.Reflection;
using PRIRETIA.ACE.LOG.Foundation;
using Xunit;

[assembly: Component(true, "LEFT", 2, "TOP", "Tester", false)]
[assembly: Setting("Retries", "retries", SETTINGTYPES.Component, UNITS.Int, "0$$10", "Test", "25", @"\ConfigVariables.xml", "How often to retry", true, PATHTYPES.Relative)]
[assembly: Setting("Who may use it", "NoBody", @"\ConfigVariables.xml", "Usability")]

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Text booleans, settings, components and versions, which need LOG.Foundation alone.
    /// </summary>
    public class DeclarationTests
    {
        /// <summary>
        /// Fixes every argument except the unit, the range and the default, so each test varies
        /// only what it checks.
        /// </summary>
        private static SettingAttribute Setting(UNITS unit, string range, string defaultValue)
        {
            return new SettingAttribute("T", "N", SETTINGTYPES.Default, unit, range, "L", defaultValue, "loc", "d", false, PATHTYPES.Absolute);
        }

        [Fact]
        public void TextBooleansAcceptOnlyTheirOwnWordInAnyCase()
        {
            // Surrounding whitespace and letter case are ignored. Null is taken as neither true
            // nor false.
            Assert.True(Services.TRUE(" tRUe "));
            Assert.True(Services.FALSE("FALSE\t"));
            Assert.False(Services.TRUE("false"));
            Assert.False(Services.FALSE("yes"));
            Assert.False(Services.TRUE(null));
            Assert.False(Services.FALSE(null));
        }

        [Fact]
        public void SettingsAndComponentDeclaredOnAnAssemblyAreReadBackNormalized()
        {
            Assembly assembly = typeof(DeclarationTests).Assembly;
            SettingAttribute[] settings = assembly.GetCustomAttributes<SettingAttribute>().OrderBy(s => s.Name).ToArray();
            // Sorted by Name, the four-argument declaration reads back as "Accessible", ahead of
            // "Retries". Its default, its fixed three-value range and Writeable come from the
            // attribute, not from the declaration.
            Assert.Equal("Accessible", settings[0].Name);
            Assert.Equal("NoBody", settings[0].Default);
            Assert.Equal("EveryOne$$AllExceptPRIRETIA$$NoBody", settings[0].Range);
            Assert.True(settings[0].Writeable);
            // "0$$10" gains step 1, and the declared default 25 is clamped to the maximum, 10.
            Assert.Equal("0$$10$$1", settings[1].Range);
            Assert.Equal("10", settings[1].Default);

            ComponentAttribute component = assembly.GetCustomAttribute<ComponentAttribute>();
            // The six fields come back in the order the constructor took them.
            Assert.Equal(new object[] { true, "LEFT", 2, "TOP", "Tester", false },
                new object[] { component.Hotkeyable, component.HotkeyLocation, component.NumberOfCCC, component.Location, component.Name, component.AutoStart });
        }

        [Fact]
        public void ArraySettingNeedsAListAndFallsBackToItsFirstItem()
        {
            // A range with no "$$" separator is not taken as a list, so both range and default
            // come back empty.
            SettingAttribute noList = Setting(UNITS.Array, "A", "A");
            Assert.Equal(string.Empty, noList.Range);
            Assert.Equal(string.Empty, noList.Default);
            // "X" is not an item, so the default falls back to the first item, "A".
            Assert.Equal("A", Setting(UNITS.Array, "A$$B$$C", "X").Default);
            Assert.Equal("B", Setting(UNITS.Array, "A$$B$$C", "B").Default);
        }

        [Fact]
        public void BooleanSettingParsesItsDefaultAndFixesItsRange()
        {
            // Whatever the range text, a boolean's range becomes "False$$True". "TRUE" parses in
            // any case, while "maybe" gives False.
            SettingAttribute yes = Setting(UNITS.Boolean, "anything", "TRUE");
            Assert.Equal("True", yes.Default);
            Assert.Equal("False$$True", yes.Range);
            Assert.Equal("False", Setting(UNITS.Boolean, "", "maybe").Default);
        }

        [Fact]
        public void IntegerSettingsFillTheirLimitsAndClampTheirDefault()
        {
            // An empty minimum field with 100 yields min 100, max int.MaxValue and step 1, and -5
            // is raised to the minimum.
            SettingAttribute minOnly = Setting(UNITS.Int, "$$100", "-5");
            Assert.Equal("100$$" + int.MaxValue + "$$1", minOnly.Range);
            Assert.Equal("100", minOnly.Default);
            // The unparsable "x" gives minimum 0, and the empty default becomes 0.
            SettingAttribute unparsed = Setting(UNITS.Int, "x$$50", "");
            Assert.Equal("0$$50$$1", unparsed.Range);
            Assert.Equal("0", unparsed.Default);

            // Long limits go beyond int, and 20000000000 is clamped down to the 10000000000
            // maximum.
            SettingAttribute wide = Setting(UNITS.Long, "0$$10000000000", "20000000000");
            Assert.Equal("0$$10000000000$$1", wide.Range);
            Assert.Equal("10000000000", wide.Default);
        }

        [Fact]
        public void IntegerSettingsPutTheirDefaultOnTheStepWithinTheRange()
        {
            // With step 5 from 0, 99 goes down to 95, the step at or below it. The long case does
            // the same with 9999999999 → 9999999995.
            Assert.Equal("95", Setting(UNITS.Int, "0$$100$$5", "99").Default);
            Assert.Equal("9999999995", Setting(UNITS.Long, "0$$10000000000$$5", "9999999999").Default);

            // A zero step becomes 1, and 7 then lies on a step, so it is kept. An unparsable step
            // "x" also becomes 1.
            SettingAttribute zeroStep = Setting(UNITS.Int, "0$$100$$0", "7");
            Assert.Equal("0$$100$$1", zeroStep.Range);
            Assert.Equal("7", zeroStep.Default);
            Assert.Equal("0$$100$$1", Setting(UNITS.Long, "0$$100$$x", "7").Range);
        }

        [Fact]
        public void RealSettingKeepsMinAndMaxOnly()
        {
            // The third field is dropped, and 7 is clamped to the maximum, 3.
            SettingAttribute real = Setting(UNITS.Real, "1$$3$$9", "7");
            Assert.Equal("1$$3", real.Range);
            Assert.Equal("3", real.Default);
        }

        [Fact]
        public void OtherUnitsKeepTheirText()
        {
            // A string setting keeps both texts exactly as given.
            SettingAttribute text = Setting(UNITS.String, "no list", "free text");
            Assert.Equal("no list", text.Range);
            Assert.Equal("free text", text.Default);
        }

        [Fact]
        public void GenerationsReportVersionAndKeepWhatIsSet()
        {
            Assert.Equal(3, Generations.Version);
            Assert.Equal(NETVersionType.NET3, Generations.NETVersion);
            Assert.Equal(AppProductType.Other, Generations.ProductType);
            Generations.ProductType = AppProductType.Fusion;
            try
            {
                Assert.Equal(AppProductType.Fusion, Generations.ProductType);
            }
            finally
            {
                // ProductType is static, so the default is restored for the tests that follow.
                Generations.ProductType = AppProductType.Other;
            }
        }
    }
}

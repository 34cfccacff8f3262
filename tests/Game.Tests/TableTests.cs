/*
 * Exercises TableManager with two real tables read from their files and with fake tables that log
 * when their Initialize runs. The tests cover lookups, decimal parsing under another culture, load
 * order with duplicate registration, and a table whose load throws. Tests that load real tables
 * destroy the manager afterwards, and any culture or console writer a test changes is put back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class TableTests
    {
        class FakeTable : ITable
        {
            readonly string name;
            readonly List<string> log;
            readonly bool fails;
            public FakeTable(string name, List<string> log, bool fails = false) { this.name = name; this.log = log; this.fails = fails; }
            public bool Initialize()
            {
                log.Add(name);
                // The text always starts with x, so int.Parse always throws a FormatException
                // during the load.
                if (fails) int.Parse("x" + name);
                return true;
            }
            public void Destroy() { }
        }

        [Fact]
        public void StringTableLoadsFromItsFileThroughTableManager()
        {
            var mgr = new TableManager();
            mgr.Register(Singleton<StringTBL>.Inst);
            try
            {
                Assert.True(mgr.Initialize());
                Assert.True(mgr.isValid);
                // Row 900900 is read with the USA country index and then with the default, which
                // gives a different column.
                Assert.Equal("Play", StringTBL.GetString(900900, (int)CountryType.USA));
                Assert.Equal("게임시작", StringTBL.GetString(900900));
            }
            finally
            {
                mgr.Destroy();
            }
        }

        [Fact]
        public void DotDecimalTableReadsTheSameOnACommaDecimalDevice()
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-dependent parse would not
            // read the table's dot decimals as 0.4.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var mgr = new TableManager();
            mgr.Register(Singleton<GlobalConstTBL>.Inst);
            try
            {
                Assert.True(mgr.Initialize());
                Assert.Equal(0.4f, GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_FAIL));
            }
            finally
            {
                mgr.Destroy();
                CultureInfo.CurrentCulture = old;
            }
        }

        [Fact]
        public void TablesLoadOnceInRegistrationOrder()
        {
            var log = new List<string>();
            var a = new FakeTable("A", log);
            var b = new FakeTable("B", log);
            var mgr = new TableManager();
            mgr.Register(b);
            mgr.Register(a);
            // B is registered twice but loads only once, and the order of first registration
            // holds: B before A.
            mgr.Register(b);
            Assert.True(mgr.Initialize());

            // A group registered later loads alone on the next Initialize.
            mgr.Register(new FakeTable("C", log));
            // The second Initialize runs only C; A and B are not loaded again.
            Assert.True(mgr.Initialize());
            Assert.Equal(new[] { "B", "A", "C" }, log);
        }

        [Fact]
        public void BadRowFailsItsTableAndTheRestStillLoad()
        {
            var log = new List<string>();
            var mgr = new TableManager();
            mgr.Register(new FakeTable("Bad", log, fails: true));
            mgr.Register(new FakeTable("Good", log));

            var output = new StringWriter();
            TextWriter old = Console.Out;
            // The failure message goes to the console, so it is captured here, and the old writer
            // is restored even if Initialize throws.
            Console.SetOut(output);
            bool result;
            try { result = mgr.Initialize(); }
            finally { Console.SetOut(old); }

            Assert.False(result);
            Assert.False(mgr.isValid);
            Assert.Equal(new[] { "Bad", "Good" }, log);
            Assert.Contains("Table load failed! : FakeTable", output.ToString());
        }
    }
}

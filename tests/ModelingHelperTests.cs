/*
 * Checks the record builders of ModelingHelper by reading back the FieldsGARDELIA properties each
 * call sets, compared as one tuple per call. Two shared fixtures cover the two ways to address an
 * entry: Existing by Lib and Id, New by CsvId alone. Records about Existing are expected to carry
 * "2000345" in MasterId, IdA, IdB or ParentId, and records about New carry "7" in the matching Csv
 * property. Decimal commas are expected back as dots, and link builders number records from an int
 * counter passed by ref or by value.
 */
using System;
using System.Globalization;
using EvviVel.Assistance;
using EvviVel.Models.Api.Requests.Shared;
using Xunit;

namespace EvviVel.Tests
{
    public class ModelingHelperTests
    {
        /// <summary>
        /// Existing has a real entry Id, while New keeps the default Id 0 and has only a batch
        /// CsvId; the addressing tests below tell these two apart.
        /// </summary>
        private static readonly FieldsGARDELIA Existing = new FieldsGARDELIA { Lib = 1, Id = 2000345 };
        private static readonly FieldsGARDELIA New = new FieldsGARDELIA { Lib = 1, CsvId = "7" };

        [Fact]
        public void BuildsVarcharRecords()
        {
            var strong = ModelingHelper.CrNewVarcharStrong("red", "src-1", "colour", 3, "42");
            // Argument order is value, source id, field, lib, master id; the builder fills in
            // Action "add" and Mode 3.
            Assert.Equal(("add", "varchar", 3, "red", "src-1", "colour", (ushort)3, "42"),
                (strong.Action, strong.Model, strong.Mode, strong.Value, strong.SourceId, strong.Field, strong.Lib, strong.MasterId));
            var created = ModelingHelper.VarcharCreateStrong("red", "src-1", "colour", 3, "42", "update", 1);
            Assert.Equal(("update", 1, "varchar", "red", "42"), (created.Action, created.Mode, created.Model, created.Value, created.MasterId));
            // The lib argument 5 wins over Existing's Lib 1, and the master is Existing's Id as
            // text.
            var added = ModelingHelper.AddNewVarcharTo(Existing, "red", "src-1", "colour", 5);
            Assert.Equal(("varchar", 3, "red", (ushort)5, "2000345"), (added.Model, added.Mode, added.Value, added.Lib, added.MasterId));
        }

        [Fact]
        public void BuildsNameRecords()
        {
            // With no field argument the record is expected to be filed under "name".
            var strong = ModelingHelper.CrNewNamesStrong(3, "42", "Rose", Lang: "en");
            Assert.Equal(("add", "names", (ushort)3, "42", "Rose", "name", 3, "en"),
                (strong.Action, strong.Model, strong.Lib, strong.MasterId, strong.Text, strong.Field, strong.Mode, strong.Lang));
            // With no language given the child name is expected as "ru", and its Lib comes from
            // the master.
            var child = ModelingHelper.CrChildName(Existing, "Rose", "title");
            Assert.Equal(("names", (ushort)1, "title", "ru", "2000345", "Rose"), (child.Model, child.Lib, child.Field, child.Lang, child.MasterId, child.Text));
        }

        [Fact]
        public void BuildsValueRecords()
        {
            // The comma in "12,5" comes back as "12.5" in Value1, and Mode is 0 here, unlike the 3
            // of varchar and name records.
            var value = ModelingHelper.ValueCreateStrong("12,5", "src-7", "weight", 3, "42");
            Assert.Equal(("add", 0, "Value", "12.5", "src-7", "weight", (ushort)3, "42"),
                (value.Action, value.Mode, value.Model, value.Value1, value.SourceId, value.Field, value.Lib, value.MasterId));
            // The unit "kg" lands in Type, and the last two arguments become Lib1 and Id1.
            var number = ModelingHelper.DoubleCreateStrong("1,5", "kg", "src-1", "weight", 3, "42", "4", "9");
            Assert.Equal(("Value", 3, "1.5", "4", "9", "kg", "weight", "42"),
                (number.Model, number.Mode, number.Value1, number.Lib1, number.Id1, number.Type, number.Field, number.MasterId));
            // csvOut is expected to equal the 11 passed in, and Lib takes the argument 4 rather
            // than the master's 1.
            var child = ModelingHelper.CrChildValue(Existing, "2,5", "kg", 4, "4", "9", "text", 11, out int csvOut, "weight");
            Assert.Equal(("Value", 0, (ushort)4, "2.5", "2000345", 11), (child.Model, child.Mode, child.Lib, child.Value1, child.MasterId, csvOut));
            // The arguments map in order to Value1 through Value4, Lib1, Id1, Lib2 and Id2; a null
            // row is expected as an empty string and the int 2 as Column "2".
            var cell = ModelingHelper.CrChildValue(Existing, (int?)null, 2, "table", "1,1", "2", "3", "4", "4", "9", "5", "6", "size");
            Assert.Equal(("", "2", "1.1", "2", "6", "2000345"), (cell.Row, cell.Column, cell.Value1, cell.Value2, cell.Id2, cell.MasterId));
            // The non-nullable row 1 comes back as "1", and this overload takes Lib from the
            // master.
            var fixedCell = ModelingHelper.CrChildValue(Existing, 1, 2, "table", "1", "2", "3,3", "4,4", "4", "9", "5", "6", "size");
            Assert.Equal(("1", "3.3", "4.4", (ushort)1), (fixedCell.Row, fixedCell.Value3, fixedCell.Value4, fixedCell.Lib));
        }

        [Fact]
        public void BuildsDateRecords()
        {
            var strong = ModelingHelper.DateCreateStrong("2024-01-02", "born", 3, "42");
            Assert.Equal(("date", "2024-01-02", (ushort)3, "born", "42"), (strong.Model, strong.Value, strong.Lib, strong.Field, strong.MasterId));
            var withCounter = ModelingHelper.CrChildDate(Existing, "2024-01-02", 11, out int csvOut, "born");
            Assert.Equal(("date", "2024-01-02", "2000345", 11), (withCounter.Model, withCounter.Value, withCounter.MasterId, csvOut));
            var plain = ModelingHelper.CrChildDate(Existing, "2024-01-02", "born");
            Assert.Equal(("born", "2000345"), (plain.Field, plain.MasterId));
            // th-TH uses a Buddhist-era calendar by default, so expecting year 2024 shows the
            // DateTime overload formats without regard to the current culture. The culture is put
            // back right after the call so later tests see the original.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            var fromDate = ModelingHelper.CrChildDate(New, new DateTime(2024, 1, 2, 3, 4, 5), "born");
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(("2024-01-02 03:04:05", "7", null), (fromDate.Value, fromDate.CsvMasterId, fromDate.MasterId));
        }

        [Fact]
        public void BuildsDescriptionRecords()
        {
            var strong = ModelingHelper.DescriptionCreateStrong("Long text", "about", 3, "42");
            Assert.Equal(("descriptions", "Long text", "about", "42"), (strong.Model, strong.Text, strong.Field, strong.MasterId));
            var child = ModelingHelper.CrChildDescription(Existing, "Long text", "about");
            // Descriptions share Mode 3 with varchar and name records and take Lib from the
            // master.
            Assert.Equal(("descriptions", 3, (ushort)1, "2000345"), (child.Model, child.Mode, child.Lib, child.MasterId));
        }

        [Fact]
        public void BuildsLinkRecords()
        {
            // Trace of the counter: the four builders below take 1, 2, 3 and 4 as CsvId. The two
            // adds are given link ids 50 and 51 and leave CsvId null without drawing, so count
            // ends at 5.
            int count = 1;
            var between = ModelingHelper.BelCreateBetween(Existing, new FieldsGARDELIA { Lib = 2, Id = 9 }, "1", 6, ref count);
            Assert.Equal(("bel", 0, "1", "2", "2000345", "9", "1"), (between.Model, between.Mode, between.LibA, between.LibB, between.IdA, between.IdB, between.CsvId));
            var next = ModelingHelper.BelCreateNext(New, "2", "9", "1", 6, ref count, null);
            // With New as the first end, its CsvId "7" goes to CsvIdA, and Mode is 1 where the
            // link above has 0.
            Assert.Equal((1, "7", "9", "2"), (next.Mode, next.CsvIdA, next.IdB, next.CsvId));
            var prev = ModelingHelper.BelCreatePrev("2", "9", Existing, "1", 6, ref count, null);
            Assert.Equal(("9", "2000345", "3"), (prev.IdA, prev.IdB, prev.CsvId));
            var strong = ModelingHelper.BelCreateStrong("2", "9", "3", "8", "1", 6, ref count, null);
            Assert.Equal(("2", "9", "3", "8", "4"), (strong.LibA, strong.IdA, strong.LibB, strong.IdB, strong.CsvId));
            var added = ModelingHelper.BelAdd(Existing, 9, 50, 2, 6, 1, ref count);
            // Given both the other end's id 9 and the link id 50, the record keeps 50 as its Id.
            Assert.Equal(("2000345", "9", 50u, null), (added.IdA, added.IdB, added.Id, added.CsvId));
            var inverse = ModelingHelper.BelAddInverse(New, 9, 51, 2, 6, 1, ref count);
            // The inverse puts the other end first, so New's CsvId lands in CsvIdB and the libs
            // swap.
            Assert.Equal(("9", "7", "2", "1", 51u), (inverse.IdA, inverse.CsvIdB, inverse.LibA, inverse.LibB, inverse.Id));
            Assert.Equal(5, count);
            var concept = new ModelingHelper.Field { Lib = "2", Id = "9", ValueLib = 6, Level = "1" };
            // By-value overload: CsvId takes the passed 5, and countOut reports 6 for the caller
            // to carry on.
            var child = ModelingHelper.CrChildBelStrong(New, concept, 5, out int countOut);
            Assert.Equal(("7", "2", "9", (ushort)6, "1", "5", 6), (child.CsvIdA, child.LibB, child.IdB, child.Lib, child.Level, child.CsvId, countOut));
            var parentLink = ModelingHelper.CrChildBelStrong(Existing, "2", "9", 6, 6, out countOut, "1", true);
            Assert.Equal(("2000345", "2000345", null, 7), (parentLink.IdA, parentLink.ParentId, parentLink.CsvIdA, countOut));
        }

        [Fact]
        public void SetsParentInSameLibrary()
        {
            var child = new FieldsGARDELIA { Lib = 1 };
            ModelingHelper.SetAsParent(Existing, child);
            Assert.Equal(("2000345", null), (child.ParentId, child.CsvParentId));
        }

        [Fact]
        public void AddressesExistingByIdAndNewByCsvId()
        {
            var name = ModelingHelper.CrChildName(New, "Rose");
            Assert.Equal(("7", null), (name.CsvMasterId, name.MasterId));
            var varchar = ModelingHelper.AddNewVarcharTo(New, "red", "src-1", "colour", 5);
            Assert.Equal(("7", null), (varchar.CsvMasterId, varchar.MasterId));
            int count = 1;
            // The two calls swap which end is new, so each side's Id or CsvId must follow its own
            // record.
            var link = ModelingHelper.BelCreateBetween(New, Existing, "1", 6, ref count);
            Assert.Equal(("7", null, null, "2000345"), (link.CsvIdA, link.IdA, link.CsvIdB, link.IdB));
            link = ModelingHelper.BelCreateBetween(Existing, New, "1", 6, ref count);
            Assert.Equal((null, "2000345", "7", null), (link.CsvIdA, link.IdA, link.CsvIdB, link.IdB));
            var added = ModelingHelper.BelAdd(New, 9, 50, 2, 6, 1, ref count);
            Assert.Equal(("7", null), (added.CsvIdA, added.IdA));
            var value = ModelingHelper.CrChildValue(New, "2", "kg", 4, "4", "9", "text", 11, out int csvOut, "weight");
            var cell = ModelingHelper.CrChildValue(New, (int?)1, 2, "table", "1", "2", "3", "4", "4", "9", "5", "6", "size");
            var fixedCell = ModelingHelper.CrChildValue(New, 1, 2, "table", "1", "2", "3", "4", "4", "9", "5", "6", "size");
            var date = ModelingHelper.CrChildDate(New, "2024-01-02", 11, out csvOut, "born");
            var plainDate = ModelingHelper.CrChildDate(New, "2024-01-02", "born");
            var description = ModelingHelper.CrChildDescription(New, "Long text", "about");
            foreach (var record in new[] { value, cell, fixedCell, date, plainDate, description })
            {
                Assert.Equal(("7", null), (record.CsvMasterId, record.MasterId));
            }
            var child = new FieldsGARDELIA { Lib = 1 };
            ModelingHelper.SetAsParent(New, child);
            Assert.Equal((null, "7"), (child.ParentId, child.CsvParentId));
        }

        [Fact]
        public void LinksDrawCsvIdsFromTheCounter()
        {
            int count = 10;
            var added = ModelingHelper.BelAdd(Existing, null, null, 2, 6, 1, ref count);
            // With neither a link id nor an other-end id, BelAdd draws two numbers: 10 for the
            // link and 11 for the new other end, leaving 12.
            Assert.Equal(("10", "11", 12), (added.CsvId, added.CsvIdB, count));
            var inverse = ModelingHelper.BelAddInverse(Existing, null, null, 2, 6, 1, ref count);
            // The inverse draws 12 and 13 the same way, with the new end now at A.
            Assert.Equal(("12", "13", "2000345", 14), (inverse.CsvId, inverse.CsvIdA, inverse.IdB, count));
            var child = ModelingHelper.CrChildBelStrong(Existing, "2", "9", 6, count, out int countOut, "1");
            // The by-value overload uses 14 and returns 15 in countOut while the caller's count
            // stays 14.
            Assert.Equal(("14", 15, 14), (child.CsvId, countOut, count));
        }

        [Fact]
        public void ErrorPaths()
        {
            int count = 1;
            // A master with neither Id nor CsvId is expected to raise ArgumentException.
            Assert.Throws<ArgumentException>(() => ModelingHelper.BelAddInverse(new FieldsGARDELIA { Lib = 1 }, 9, 50, 2, 6, 1, ref count));
            var child = new FieldsGARDELIA { Lib = 2 };
            // The child is in lib 2 and Existing in lib 1, so no parent is expected.
            ModelingHelper.SetAsParent(Existing, child);
            Assert.Equal((null, null), (child.ParentId, child.CsvParentId));
        }
    }
}

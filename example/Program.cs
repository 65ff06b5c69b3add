/*
 * Splits a known big id into library and entry, prints them with its ulong form, then builds four
 * bulk-upload records around a new library-2 entry and prints each as JSON with null properties
 * left out. The new entry is addressed by a CsvId from a local counter, which the link builder
 * later continues by ref.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using EvviVel.Assistance;
using EvviVel.Models.Api.Requests.Shared;

namespace EvviVel.Example
{
    public static class Program
    {
        public static void Main()
        {
            // An existing entry, given by its big id.
            var (lib, id) = IdConverter.ParseBigId("12000345");
            Console.WriteLine($"12000345: lib {lib}, entry {id}, ulong id {IdConverter.ConvertBigIdToUlongId("12000345")}");
            var existing = new FieldsGARDELIA { Lib = lib, Id = id };

            // A new entry of another library, addressed by a CsvId from the batch's counter.
            int count = 1;
            // count++ yields 1 and leaves 2, so the entry gets CsvId "1" and the link built below
            // takes "2".
            var created = new FieldsGARDELIA { Lib = 2, CsvId = (count++).ToString() };

            var records = new[]
            {
                ModelingHelper.CrChildName(created, "Rose"),
                ModelingHelper.AddNewVarcharTo(created, "red", "src-1", "colour", created.Lib),
                ModelingHelper.CrChildDate(created, new DateTime(2024, 5, 1), "planted"),
                ModelingHelper.BelCreateBetween(created, existing, "1", created.Lib, ref count)
            };
            // Mode, Lib and Id are value types, so they are written even when zero.
            var options = new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            foreach (var record in records)
            {
                Console.WriteLine(JsonSerializer.Serialize(record, options));
            }
        }
    }
}

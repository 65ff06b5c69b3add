/*
 * Declares the flat record of a bulk upload: one settable property per request column, all strings
 * except Mode, Lib and Id. Each builder fills only what its record kind needs. As the tests
 * expect, an existing entry is addressed by Lib and Id, and one new in the batch by CsvId. The
 * same split holds for MasterId/CsvMasterId, ParentId/CsvParentId and the A and B ends of a link.
 */
namespace EvviVel.Models.Api.Requests.Shared
{
    /// <summary>
    /// One request record of a bulk upload, as the builders of ModelingHelper fill it.
    /// </summary>
    public class FieldsGARDELIA
    {
        public string Action { get; set; }
        public string Model { get; set; }
        public int Mode { get; set; }
        public ushort Lib { get; set; }
        /// <summary>
        /// Left at 0 for an entry that is new in the batch; the tests then expect CsvId to carry
        /// its address.
        /// </summary>
        public uint Id { get; set; }
        public string Field { get; set; }
        public string Value { get; set; }
        public string SourceId { get; set; }
        public string Text { get; set; }
        public string Lang { get; set; }
        public string Type { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string Value3 { get; set; }
        public string Value4 { get; set; }
        public string Lib1 { get; set; }
        public string Id1 { get; set; }
        public string Lib2 { get; set; }
        public string Id2 { get; set; }
        public string Level { get; set; }
        public string MasterId { get; set; }
        public string CsvMasterId { get; set; }
        public string ParentId { get; set; }
        public string CsvParentId { get; set; }
        public string CsvId { get; set; }
        public string LibA { get; set; }
        public string IdA { get; set; }
        public string CsvIdA { get; set; }
        public string LibB { get; set; }
        public string IdB { get; set; }
        public string CsvIdB { get; set; }
    }
}

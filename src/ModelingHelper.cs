/*
 * Builds FieldsGARDELIA records that describe additions for a bulk upload: names, varchar, Value,
 * date and descriptions entries attached to a master entry, and bel links between two entries. The
 * Strong methods take target ids as strings. The CrChild and Add methods read them from an
 * existing record, using its Id or, when that Id is 0, its CsvId. Link builders number new records
 * from an Int32 counter that the caller holds and passes by ref, or in and out for
 * CrChildBelStrong. CsvIds in one batch stay distinct only if the same counter is threaded through
 * every call in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvviVel.Models.Api.Requests.Shared;

namespace EvviVel.Assistance
{
    /// <summary>
    /// Builds FieldsGARDELIA request records for bulk uploads. An entry that already exists is
    /// addressed by a non-zero Id. An entry created in the same batch has Id 0 and is addressed by
    /// its CsvId. Links draw their CsvIds from a caller-held counter.
    /// </summary>
    public static class ModelingHelper
    {
        // Для автоматизированных заливок

        public static FieldsGARDELIA CrNewVarcharStrong(string VarValue, string Source_id, string VField, ushort Lib, string Id)
        {
            // Gives the same record as VarcharCreateStrong with its default Action "add" and Mode
            // 3. MasterId takes Id as given, so the master is addressed by Id and never by
            // CsvMasterId.
            return new FieldsGARDELIA
            {
                Action = "add",
                Model = "varchar",
                Value = VarValue,
                SourceId = Source_id,
                Field = VField,
                Lib = Lib,
                MasterId = Id,
                Mode = 3
            };
        }
        /// <summary>
        /// The defaults build an add of a "name" entry with language "ru" in Mode 3. Text holds the
        /// string and MasterId holds the given ID.
        /// </summary>
        public static FieldsGARDELIA CrNewNamesStrong(ushort Lib, string ID, string TextVal, string Field = "name", string Lang = "ru", string Action = "add", int Mode = 3)
        {
            return new FieldsGARDELIA()
            {
                Action = Action,
                Model = "names",
                Lib = Lib,
                MasterId = ID,
                Text = TextVal,
                Field = Field,
                Mode = Mode,
                Lang = Lang,
            };
        }
        /// <summary>
        /// Like CrNewVarcharStrong, but Action and Mode can be overridden. The value goes into
        /// Value, whereas Value records use Value1.
        /// </summary>
        public static FieldsGARDELIA VarcharCreateStrong(string VarValue, string Source_id, string VField, ushort Lib, string Id, string Action = "add", int Mode = 3)
        {
            return new FieldsGARDELIA
            {
                Action = Action,
                Mode = Mode,
                Model = "varchar",
                Value = VarValue,
                SourceId = Source_id,
                Field = VField,
                Lib = Lib,
                MasterId = Id
            };
        }

        /// <summary>
        /// Value records default to Mode 0 here, while the other Strong builders default to 3. Each
        /// comma in VarValue becomes a dot, so "3,5" is sent as "3.5". A null VarValue throws
        /// NullReferenceException at Replace.
        /// </summary>
        public static FieldsGARDELIA ValueCreateStrong(string VarValue, string Source_id, string VField, ushort Lib, string Id, string Action = "add", int Mode = 0)
        {
            return new FieldsGARDELIA
            {
                Action = Action,
                Mode = Mode,
                Model = "Value",
                Value1 = VarValue.Replace(',', '.'),
                SourceId = Source_id,
                Field = VField,
                Lib = Lib,
                MasterId = Id
            };
        }
        /// <summary>
        /// Fills a Value record with the Lib1 and Id1 pair and a Type. Unlike ValueCreateStrong, it
        /// defaults to Mode 3.
        /// </summary>
        public static FieldsGARDELIA DoubleCreateStrong(string VValue, string VType, string Source_id, string VField, ushort Lib, string Id, string Lib1, string Id1, string Action = "add", int Mode = 3)
        {
            return new FieldsGARDELIA
            {
                Model = "Value",
                Action = Action,
                Lib = Lib,
                Mode = Mode,
                Value1 = VValue.Replace(',', '.'),
                Lib1 = Lib1,
                Id1 = Id1,
                Type = VType,
                Field = VField,
                MasterId = Id,
            };
        }
        /// <summary>
        /// DateVal is stored as given, with no format check. Only CrChildDate's DateTime overload
        /// formats the value itself.
        /// </summary>
        public static FieldsGARDELIA DateCreateStrong(string DateVal, string VField, ushort Lib, string Id, string Action = "add", int Mode = 3)
        {
            return new FieldsGARDELIA
            {
                Action = Action,
                Lib = Lib,
                Value = DateVal,
                Mode = Mode,
                Model = "date",
                Field = VField,
                MasterId = Id
            };
        }
        /// <summary>
        /// The string goes into Text, as for names records, while varchar and date records use
        /// Value.
        /// </summary>
        public static FieldsGARDELIA DescriptionCreateStrong(string StrValue, string VField, ushort Lib, string Id, string Action = "add", int Mode = 3)
        {
            return new FieldsGARDELIA
            {
                Action = Action,
                Mode = Mode,
                Lib = Lib,
                Model = "descriptions",
                Text = StrValue,
                Field = VField,
                MasterId = Id
            };
        }
        /// <summary>
        /// Each end is addressed by its Id when that is non-zero, otherwise by its CsvId, so an end
        /// created earlier in the same batch can already be linked. The link takes the current
        /// count as its CsvId and advances it by one: with count 5 the link gets CsvId "5" and
        /// count becomes 6. Mode is 0 here, while BelCreateNext, BelCreatePrev and BelCreateStrong
        /// use 1.
        /// </summary>
        public static FieldsGARDELIA BelCreateBetween(FieldsGARDELIA from, FieldsGARDELIA to, string Level, ushort Lib, ref Int32 count, string ParentID = null)
        {
            bool pointAisCSV = false;
            bool pointBisCSV = false;
            if(from.Id == 0)
            {
                pointAisCSV = true;
            }
            if(to.Id == 0)
            {
                pointBisCSV = true;
            }
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 0,
                LibA = from.Lib.ToString(),
                LibB = to.Lib.ToString(),
                Level = Level,
                Lib = Lib, 
                CsvId = count.ToString()
            };
            count++;
            if (pointAisCSV)
            {
                fields.CsvIdA = from.CsvId;
            } 
            else
            {
                fields.IdA = from.Id.ToString();
            }
            if(pointBisCSV)
            {
                fields.CsvIdB = to.CsvId;
            }
            else
            {
                fields.IdB = to.Id.ToString();
            }
            return fields;
        }
        /// <summary>
        /// Sets NotParent's ParentId, or its CsvParentId when Parent's Id is 0. When the two
        /// records are in different Libs, nothing is set and no error is raised. The method returns
        /// nothing, so callers cannot tell from the call alone whether a parent was recorded.
        /// </summary>
        public static void SetAsParent(FieldsGARDELIA Parent, FieldsGARDELIA NotParent)
        {
            if (Parent.Lib == NotParent.Lib)
            {
                if(Parent.Id != 0)
                {
                    NotParent.ParentId = Parent.Id.ToString();
                }
                else
                {
                    NotParent.CsvParentId = Parent.CsvId;
                }
            }
        }

        /// <summary>
        /// Only the A end comes from a record. LibB and IdB are copied verbatim, so the B end must
        /// already be addressable by Id. One counter value is consumed for the link's CsvId.
        /// </summary>
        public static FieldsGARDELIA BelCreateNext(FieldsGARDELIA from, string LibB, string IdB, string Level, ushort Lib, ref Int32 count, string ParentID)
        {
            bool pointAisCSV = false;
            if (from.Id == 0)
            {
                pointAisCSV = true;
            }
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 1,
                LibA = from.Lib.ToString(),
                LibB = LibB,
                IdB = IdB,
                Level = Level,
                Lib = Lib,
                CsvId = count.ToString(),
            };
            count++;
            if (pointAisCSV)
            {
                fields.CsvIdA = from.CsvId;
            }
            else
            {
                fields.IdA = from.Id.ToString();
            }
            return fields;
        }

        /// <summary>
        /// Mirrors BelCreateNext: the A end is given as strings, and only the B end, to, can be
        /// addressed by CsvId.
        /// </summary>
        public static FieldsGARDELIA BelCreatePrev(string LibA, string IdA, FieldsGARDELIA to, string Level, ushort Lib, ref Int32 count, string ParentID)
        {
            bool pointBisCSV = false;
            if (to.Id == 0)
            {
                pointBisCSV = true;
            }
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 1,
                LibB = to.Lib.ToString(),
                LibA = LibA,
                IdA = IdA,
                Level = Level,
                Lib = Lib,
                CsvId = count.ToString(),
            };
            count++;
            if (pointBisCSV)
            {
                fields.CsvIdB = to.CsvId;
            }
            else
            {
                fields.IdB = to.Id.ToString();
            }
            return fields;
        }
        /// <summary>
        /// Both ends are given as strings, so no CsvId reference is set. The counter still advances
        /// once, for the link's own CsvId.
        /// </summary>
        public static FieldsGARDELIA BelCreateStrong(string LibA, string IdA, string LibB, string IdB, string Level, ushort Lib, ref Int32 count, string ParentID)
        {
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 1,
                LibB = LibB,
                LibA = LibA,
                IdB = IdB,
                IdA = IdA,
                Level = Level,
                Lib = Lib,
                CsvId = count.ToString(),
            };
            count++;
            return fields;
        }

        // стандартные генераторы

        public static FieldsGARDELIA BelAdd(FieldsGARDELIA inputField, uint? IdB, uint? Id, ushort LibB, ushort Lib, ushort Level, ref int count)
        {
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 0,
                Lib = Lib,
                Level = Level.ToString(),
                LibA = inputField.Lib.ToString(),
                LibB = LibB.ToString()
            };
            if (inputField.Id == 0)
            {
                fields.CsvIdA = inputField.CsvId;
            }
            else
            {
                fields.IdA = inputField.Id.ToString();
            }

            if (Id.HasValue)
            {
                fields.Id = Id.Value;
            }
            else
            {
                fields.CsvId = count.ToString();
                count++;
            }
            if (IdB.HasValue)
            {
                fields.IdB = IdB.ToString();
            }
            else
            {
                fields.CsvIdB = count.ToString();
                count++;
            }
            return fields;
        }

        /// <summary>
        /// Mirrors BelAdd, with inputField as the B end and the A end in LibA. The link's CsvId is
        /// drawn before CsvIdA, so with count 10 and both ids null the link gets "10", CsvIdA gets
        /// "11" and count ends at 12.
        /// </summary>
        public static FieldsGARDELIA BelAddInverse(FieldsGARDELIA inputField, uint? IdA, uint? Id, ushort LibA, ushort Lib, ushort Level, ref int count)
        {
            FieldsGARDELIA fields = new FieldsGARDELIA
            {
                Action = "add",
                Model = "bel",
                Mode = 0,
                Lib = Lib,
                Level = Level.ToString(),
                LibB = inputField.Lib.ToString(),
                LibA = LibA.ToString()
            };
            if(inputField.Id == 0)
            {
                // A new entry without a CsvId could not be referenced at all, so this throws
                // ArgumentException here instead of returning a link with no B end.
                if(inputField.CsvId == null) throw new ArgumentException("ModelType = Bel_point, ErrorType = Id = null to connect promlems na");
                fields.CsvIdB = inputField.CsvId;
            }
            else
            {
                fields.IdB = inputField.Id.ToString();
            }


            if (Id.HasValue)
            {
                fields.Id = Id.Value;
            }
            else
            {
                fields.CsvId = count.ToString();
                count++;
            }

            if (IdA.HasValue)
            {
                fields.IdA = IdA.ToString();
            }
            else
            {
                fields.CsvIdA = count.ToString();
                count++;
            }
            return fields;
        }



        /// <summary>
        /// Builds a names record in inputField's own Lib. Field and lang default to "name" and
        /// "ru".
        /// </summary>
        public static FieldsGARDELIA CrChildName(FieldsGARDELIA inputField, string TextNAme, string Field = "name", string lang = "ru")
        {
            FieldsGARDELIA newfield = new FieldsGARDELIA();
            newfield.Action = "add";
            newfield.Mode = 3;
            newfield.Model = "names";
            newfield.Lib = inputField.Lib;
            newfield.Field = Field;
            newfield.Lang = lang;
            if (inputField.Id != 0)
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            else
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            newfield.Text = TextNAme;
            return newfield;
        }
        /// <summary>
        /// Link from inputField by IdA, or by CsvIdA when its Id is 0. The counter is passed by value
        /// and the next value returned as IDcountOut = IDcountIn + 1. No Mode is set.
        /// </summary>
        public static FieldsGARDELIA CrChildBelStrong(FieldsGARDELIA inputField, string LibB, string IdB, ushort Lib, Int32 IDcountIn, out Int32 IDcountOut, string Level, bool ParentLink = false)
        {
            FieldsGARDELIA fields = new FieldsGARDELIA();
            fields.Action = "add";
            fields.Model = "bel";
            if (inputField.Id == 0)
            {
                fields.CsvIdA = inputField.CsvId;
            }
            else
            {
                fields.IdA = inputField.Id.ToString();
            }
            fields.Lib = Lib;
            fields.IdB = IdB;
            fields.LibB = LibB;
            fields.Level = Level;
            fields.CsvId = IDcountIn.ToString();
            IDcountOut = IDcountIn + 1;
            // With ParentLink set, inputField also becomes the parent, using the same Id-or-CsvId
            // choice as for the A end.
            if (ParentLink)
            {
                if (inputField.Id != 0)
                {
                    fields.ParentId = inputField.Id.ToString();
                }
                else
                {
                    fields.CsvParentId = inputField.CsvId;
                }
            }
            return fields;
        }

        /// <summary>
        /// Maps the Field members onto the other overload: Lib becomes LibB, Id becomes IdB,
        /// ValueLib becomes the record's Lib, and Level is passed through. ParentLink stays false.
        /// </summary>
        public static FieldsGARDELIA CrChildBelStrong(FieldsGARDELIA inputField, Field ConceptParams, Int32 IDcountIn, out Int32 IDcountOut)
        {
            return CrChildBelStrong(inputField, ConceptParams.Lib, ConceptParams.Id, ConceptParams.ValueLib, IDcountIn, out IDcountOut, ConceptParams.Level);
        }


        /// <summary>
        /// Attached to inputField by MasterId, or by CsvMasterId when its Id is 0. Csv_id is
        /// returned unchanged.
        /// </summary>
        public static FieldsGARDELIA CrChildValue(FieldsGARDELIA inputField, string VValue, string VType, ushort Vlib, string Lib1, string Id1, string Text, Int32 Csv_id, out Int32 Csv_id_out, string VField = null)
        {
            // The record's Lib is Vlib, not inputField's Lib as in the other CrChildValue
            // overloads. Csv_id is only passed through, because this Value record gets no CsvId of
            // its own.
            FieldsGARDELIA newfield = new FieldsGARDELIA
            {
                Action = "add",
                Mode = 0,
                Lib = Vlib,
                Model = "Value",
                Type = VType,
                Value1 = VValue.Replace(',', '.'),
                Lib1 = Lib1,
                Id1 = Id1,
                Field = VField
            };
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            Csv_id_out = Csv_id;
            return newfield;
        }

        /// <summary>
        /// Row and Column are nullable here, unlike in the next overload, and Lib comes from
        /// inputField. Commas in Val1 to Val4 are turned into dots, so all four must be non-null or
        /// Replace throws NullReferenceException.
        /// </summary>
        public static FieldsGARDELIA CrChildValue(FieldsGARDELIA inputField, int? Row, int? Column, string Type, string Val1, string Val2, string Val3, string Val4, string Lib1, string Id1, string Lib2, string Id2, string VField)
        {
            
            FieldsGARDELIA newfield = new FieldsGARDELIA
            {
                
                Action = "add",
                Lib = inputField.Lib,
                Mode = 0,
                Model = "Value",
                Type = Type,
                Row = Row.ToString(), 
                Column = Column.ToString(),  
                Value1 = Val1.Replace(',','.'),
                Value2 = Val2.Replace(',', '.'), 
                Value3 = Val3.Replace(',', '.'),
                Value4 = Val4.Replace(',', '.'), 
                Lib1 = Lib1, 
                Id1 = Id1, 
                Lib2 = Lib2, 
                Id2 = Id2, 
                Field = VField,
            };
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            return newfield;
        }

        /// <summary>
        /// Builds the same record as the nullable overload, for callers that always have a row and
        /// a column.
        /// </summary>
        public static FieldsGARDELIA CrChildValue(FieldsGARDELIA inputField, int Row, int Column, string Type, string Val1, string Val2, string Val3, string Val4, string Lib1, string Id1, string Lib2, string Id2, string VField)
        {

            FieldsGARDELIA newfield = new FieldsGARDELIA
            {

                Action = "add",
                Lib = inputField.Lib,
                Mode = 0,
                Model = "Value",
                Type = Type,
                Row = Row.ToString(),
                Column = Column.ToString(),
                Value1 = Val1.Replace(',', '.'),
                Value2 = Val2.Replace(',', '.'),
                Value3 = Val3.Replace(',', '.'),
                Value4 = Val4.Replace(',', '.'),
                Lib1 = Lib1,
                Id1 = Id1,
                Lib2 = Lib2,
                Id2 = Id2,
                Field = VField,
            };
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            return newfield;
        }

        /// <summary>
        /// Varchar counterpart of CrChildName. The master comes from inputField, while Lib is given
        /// and can differ from inputField's.
        /// </summary>
        public static FieldsGARDELIA AddNewVarcharTo(FieldsGARDELIA inputField, string VarValue, string Source_id, string VField, ushort Lib)
        {
            FieldsGARDELIA Newfield = new FieldsGARDELIA
            {
                Action = "add",
                Model = "varchar",
                Mode = 3,
                Value = VarValue,
                SourceId = Source_id,
                Field = VField,
                Lib = Lib
            };
            if (inputField.Id == 0)
            {
                Newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                Newfield.MasterId = inputField.Id.ToString();
            }
            return Newfield;
        }


        /// <summary>
        /// Attached by MasterId, or by CsvMasterId when inputField's Id is 0. Csv_id is returned
        /// unchanged.
        /// </summary>
        public static FieldsGARDELIA CrChildDate(FieldsGARDELIA inputField, string DateValue, Int32 Csv_id, out Int32 Csv_id_out, string DField)
        {
            FieldsGARDELIA newfield = new FieldsGARDELIA();
            newfield.Action = "add";
            newfield.Mode = 3;
            newfield.Model = "date";
            newfield.Value = DateValue;
            newfield.Lib = inputField.Lib;
            newfield.Field = DField;
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            Csv_id_out = Csv_id;
            return newfield;
        }
        /// <summary>
        /// Same as the overload above, without the pass-through counter. DateValue is stored as
        /// given.
        /// </summary>
        public static FieldsGARDELIA CrChildDate(FieldsGARDELIA inputField, string DateValue, string DField)
        {
            FieldsGARDELIA newfield = new FieldsGARDELIA();
            newfield.Action = "add";
            newfield.Mode = 3;
            newfield.Model = "date";
            newfield.Value = DateValue;
            newfield.Lib = inputField.Lib;
            newfield.Field = DField;
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            return newfield;
        }

        public static FieldsGARDELIA CrChildDate(FieldsGARDELIA inputField, DateTime DateValue, string DField)
        {
            FieldsGARDELIA newfield = new FieldsGARDELIA();
            newfield.Action = "add";
            newfield.Mode = 3;
            newfield.Model = "date";
            // Formats with the invariant culture as year-month-day and 24-hour time, so a value at
            // 2:05 PM is written as 14:05:00 whatever the thread culture is.
            newfield.Value = DateValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            newfield.Lib = inputField.Lib;
            newfield.Field = DField;
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            return newfield;
        }



        /// <summary>
        /// Attached by MasterId, or by CsvMasterId when inputField's Id is 0.
        /// </summary>
        public static FieldsGARDELIA CrChildDescription(FieldsGARDELIA inputField, string StringV, string VField)
        {
            FieldsGARDELIA newfield = new FieldsGARDELIA();
            newfield.Action = "add";
            newfield.Mode = 3;
            // The record carries inputField's Lib rather than a Lib passed in by the caller.
            newfield.Lib = inputField.Lib;
            newfield.Model = "descriptions";
            newfield.Text = StringV;
            newfield.Field = VField;
            if (inputField.Id == 0)
            {
                newfield.CsvMasterId = inputField.CsvId;
            }
            else
            {
                newfield.MasterId = inputField.Id.ToString();
            }
            return newfield;
        }
        /// <summary>
        /// Parameter holder for the CrChildBelStrong overload, which reads Lib, Id, ValueLib and
        /// Level.
        /// </summary>
        public class Field
        {
            public uint BIG_id;
            public string Lib;
            public ushort ValueLib;
            public List<string> levels;
            public string Id;
            public string name;
            public string Level;
            public string code;
        }
    }
}

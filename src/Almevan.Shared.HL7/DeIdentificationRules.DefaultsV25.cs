/*
 * Builds the built-in de-identification rule set for HL7 version 2.5 messages, as one static
 * factory on the partial DeIdentificationRules class. The factory fills two lists on a fresh
 * instance. Fields holds rules that target a segment and field position, such as PID 7 or PV1 44.
 * DataTypes holds rules that target a component of a named data type, such as XPN 2 or XTN 1.
 * Every rule carries a Generator whose Variables describe where the replacement value comes from:
 * random digit strings, shifted dates, static values, worksheet columns or unstructured data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public partial class DeIdentificationRules : IXmlSerializable
    {

        #region Default Rules

        /// <summary>
        /// Returns a new, fully populated rule graph on every call, so a caller that edits or
        /// re-enables entries never affects the next call. Each call still produces the same
        /// values, because every Generator and Variable Id is a fixed literal. In Fields, only the
        /// first entry (PID 3, component 1) sets IsId to true and names a component. Every later
        /// field rule sets Component and SubComponent to -1. Every rule in both lists starts with
        /// Enabled = true, an empty Name and GeneratorValueType.Undefined.
        /// </summary>
        private static DeIdentificationRules CreateDefaultDeIdentificationRulesV25()
        {
            // Fields and DataTypes receive AddRange directly below with no null check. The
            // parameterless constructor must therefore leave both lists created, or the first
            // AddRange throws a NullReferenceException. The field rules below follow one of
            // several patterns. A 9-digit string has min and max both 9 and only IncludeDigit. A
            // DateTimeVariable uses -180..180 with DateModifier Day against Now. PV1 44 uses
            // -168..0 hours and PV1 45 uses 0..168 hours, a 168-hour window before and after the
            // reference. The three-part Format "{0}-{1}-{2}" pairs digit strings of length 3, 3
            // and 4, giving a 12-character shape such as 123-456-7890.
            var result = new DeIdentificationRules();

            // Rule #0
            result.Fields.AddRange(new[] {
            new DeIdentificationField { Enabled = true, Segment = "PID", Field = 3, Component = 1, SubComponent = -1, IsId = true, Generator = new Generator { Id = "16de1055-87fd-4a38-8616-58e5b25e082b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}}, 

        //#0
            new DeIdentificationField { Enabled = true, Segment = "ACC", Field = 9, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "cdc2c6ea-d091-46df-8bbe-4f0c5ce524b6", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "31800fd8-1f68-40df-b72c-137c92fb49d1"}}}},

        //#1
            new DeIdentificationField { Enabled = true, Segment = "AUT", Field = 3, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "73198bfc-6e1a-4d8d-a5e7-daaae419ecbf", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "771c3a4c-0b40-499a-a851-3c634af7e63b"}}}},

        //#2
            new DeIdentificationField { Enabled = true, Segment = "CER", Field = 12, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "08c89dff-c7a3-4712-965a-822ff5a13cc7", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "201081d3-e220-4e8d-9597-cdeae642b64e", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#3
            new DeIdentificationField { Enabled = true, Segment = "CER", Field = 13, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "3e46ade5-068e-44c5-8798-af2739021724", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "78f5efa5-14ef-4d06-8a23-30a4388b3112"}}}},

        //#4
            new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 8, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "3dd1a49e-603e-45e8-bba1-abc06eefc19b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "9fee97ff-528c-463b-a3d5-9df32a20a375", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#5
            new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 12, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "1144be01-fe02-482b-bc2d-436a8f7b8c2f", Name = "", Format = "{0}-{1}-{2}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "1805e30e-0789-4662-a672-003a001d6673", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "efca93bf-467e-4b3b-9969-a1e878747eb0", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "ec39270d-b306-482d-a645-587234d24a7f", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#6
            new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 24, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "4b3e17e0-4c98-4c6c-9ba7-45b309f2cdf6", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "2ce60060-3d19-44ba-8ea8-8c90194ecef7", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#7
            new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 56, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "686fb6c8-9e0e-4532-ab16-c7885160167a", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "263f05da-a134-4319-9830-8824f0ba199c"}}}},

        //#8
            new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 8, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "d574ce9e-299d-497a-859b-8645846d8672", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "88dc78b4-c945-49aa-a03f-e42521e14af4", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#9
            new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 18, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "cb250c91-a2f4-4372-85bf-13d33fbb62d5", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "6fd10408-5d05-42ee-9cbc-8e1e2aa805ab", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMdd", DateOutputFormat = "yyyyMMdd", }}}},

        //#10
            new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 36, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "77bb8aa3-cf73-4d22-ac33-c8e70ff0d49e", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "9f5b6087-4d65-415d-8e89-9696f51b9b27", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#11
            new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 52, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "b5c9aead-bb39-4124-b650-214efc09138a", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "17f7e5e7-b428-4cc5-9d68-2f1bb30ae749"}}}},

        //#12
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 2, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "aca18332-8143-41ca-96ed-5299b01bd57f", Name = "", Format = "{0}-{1}-{2}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "c541c7be-34e3-44b4-a0c1-f88329d97656", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "d607fc71-a9c2-4b52-ae3d-a9fcc833a10c", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#13
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 6, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "2c4bc862-c6ba-434b-801b-0226b622b678", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "2eabbf50-ccac-45b7-9f42-70ad42f9a142", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#14
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 8, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "7280d1cd-d103-4068-bf5f-d5d737458e31", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "02b08486-af4d-4699-8b83-6536747e3abf", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#15
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 10, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "fe0c31f2-b24c-419f-baec-b04f7d84c7ab", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "4f7a2cf5-fb90-4540-abac-0ca3eb711c20", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#16
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 12, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "ed6d2f69-8aa9-4174-a7d7-31ef783f9609", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "64b40ddf-fbf0-4168-b84f-b02eb241a6d0"}}}},

        //#17
            new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 17, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "5e8d7088-ee4b-438e-9c77-42a2924bb6be", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "bc88f77e-504f-4335-85c3-83c9b112a88e", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#18
            new DeIdentificationField { Enabled = true, Segment = "IN3", Field = 15, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "83e2bc73-87cd-41dc-98a3-b74167c43573", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "1a9a049d-675e-4f31-89e9-3770dce79270"}}}},

        //#19
            new DeIdentificationField { Enabled = true, Segment = "NK1", Field = 16, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "43abf4ee-9cf3-4464-9733-6b18b2431963", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "4d17a7b3-d7c1-491f-81d5-e5ec49a37b40", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#20
            new DeIdentificationField { Enabled = true, Segment = "NK1", Field = 37, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "e3ebfcd3-55f7-41ec-a1cd-7edfc76148a9", Name = "", Format = "{0}-{1}-{2}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "c36bc9ba-6c9e-4321-b46f-362eac9e85c6", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "97ba1fb7-fcad-467b-83a4-fd86a752a176", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "1e56c1f5-51dd-4181-b74f-7bef5aa781e6", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#21
            new DeIdentificationField { Enabled = true, Segment = "NK1", Field = 38, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "e9b22e8b-d2d9-42c4-8781-dd36b54e0ba4", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "248e1d9a-0aed-4b52-ab5e-37144533e4dc"}}}},

        //#22
            new DeIdentificationField { Enabled = true, Segment = "OBX", Field = 5, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "0cc007dc-ff62-42b3-a9d9-16e2ffcede03", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new UnstructuredDataVariable { Id = "6f6fa53f-8c2c-4ba1-bb10-09bffc18c653"}}}},

        //#23
            new DeIdentificationField { Enabled = true, Segment = "PID", Field = 7, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "e7d42e0f-bce9-48ff-9539-c092cbccca8c", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "6fdf07ca-d786-48d2-8562-7ddcb8167bdc", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#24
            new DeIdentificationField { Enabled = true, Segment = "PID", Field = 19, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "47e5d488-0db2-42c1-892a-5ceb430863ce", Name = "", Format = "{0}-{1}-{2}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new StringVariable { Id = "ae4d7cba-dd90-4b7d-963a-4c7689457da2", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "a4a75dda-0d5e-427f-a9b5-2a8a701d52e3", LimitationMin = 3, LimitationMax = 3, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false },
                new StringVariable { Id = "7abbd198-a8f4-4ba4-a134-45d3b770178a", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

        //#25
            new DeIdentificationField { Enabled = true, Segment = "PID", Field = 23, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "684055ae-9fd1-4140-8800-633b5a1536f4", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "a73adc1d-8543-4fc8-8d22-855e4052f5b1"}}}},

        //#26
            new DeIdentificationField { Enabled = true, Segment = "PID", Field = 29, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "a772d3d6-53c3-473e-94f9-777b1a6fb927", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "254373b0-6c30-449e-ba80-217763b815eb", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#27
            new DeIdentificationField { Enabled = true, Segment = "PV1", Field = 44, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "a0d7be1f-1d8f-431d-a6d5-35f54cd4c3d2", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "b1839ce5-0c75-456d-bba0-3f26000b45b0", LimitationMin = -168, LimitationMax = 0, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Hour, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#28
            new DeIdentificationField { Enabled = true, Segment = "PV1", Field = 45, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "fdf6cef0-c148-42d9-83f2-ace5e2fc6000", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "777b908e-cb1e-4c2f-9f7c-97933f0841fa", LimitationMin = 0, LimitationMax = 168, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Hour, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#29
            new DeIdentificationField { Enabled = true, Segment = "STF", Field = 6, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "aa5ae479-c118-4d22-9e15-879b9a447606", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "8a5fbd6c-384a-4570-836d-c7120c2efafc", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}},

        //#30
            new DeIdentificationField { Enabled = true, Segment = "STF", Field = 15, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "45879d52-d7a2-410e-8ebd-b97a9c60ed34", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "9caa20be-0384-43a8-9c96-a55c7721dfa9"}}}},

        //#31
            new DeIdentificationField { Enabled = true, Segment = "STF", Field = 31, Component = -1, SubComponent = -1, IsId = false, Generator = new Generator { Id = "c5c98c65-f210-4e37-9a79-5c807d45147b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                new DateTimeVariable { Id = "774bb90e-c818-4381-9105-692956fad837", LimitationMin = -180, LimitationMax = 180, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss", }}}}
            });

            // Data type rules are keyed by DataType plus Component, not by segment and field. FT
            // uses Component -1 with an UnstructuredDataVariable, like the OBX 5 field rule.
            // ExcelFileVariable entries read one column of a named worksheet from the same
            // workbook path, with limits of 0..0 and no sequence. FN components 1, 3 and 5 all
            // read ColumnId 2 of the same sheet. DLN component 3 shifts a yyyyMMdd date by -7..7
            // with a Day modifier. XTN components 1 and 7 use Format "{0}{1}" to join the
            // StaticVariable ValueContent "555" to a 4-digit string, giving seven characters such
            // as 5551234.
            result.DataTypes.AddRange(new[]
            {

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 1, Generator = new Generator { Id = "42056f96-2386-41a3-9d3a-1bb5b7c1abb7", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "fd22d3df-b830-4503-a736-ab4d50074d47", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics1", ColumnId = 6 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 2, Generator = new Generator { Id = "379046db-c4ca-4053-9550-c861282a4e7b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "2cb22eee-0ac2-42f9-a2ed-fe8d4fc7b221" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 3, Generator = new Generator { Id = "025629d2-adda-4f3b-8b0e-9c4ff08ddc33", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "7c49fa11-99d6-45b1-a160-6033e94caeef", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics1", ColumnId = 7 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 4, Generator = new Generator { Id = "39c6d57f-4589-4ace-a864-c29c9ee9de0d", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "6a54d8fd-45d1-4bdf-804b-83c59098923c", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics1", ColumnId = 8 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 5, Generator = new Generator { Id = "b68440e2-bf23-4bb0-9789-37cb3e77397b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics1", ColumnId = 9 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 8, Generator = new Generator { Id = "79d6e41e-ec08-4d44-badf-c374e1874bdc", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "CNN", Component = 1, Generator = new Generator { Id = "2c7f1a8b-30a3-4db6-964b-40c4eb7bd3c4", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "7597d628-6a14-4807-ac85-ebef025b9f56", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "CNN", Component = 2, Generator = new Generator { Id = "377f1c5b-cf65-48e6-8a66-ab788302878d", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "ee4ac301-095e-4124-b039-c5dec5e76091", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics2", ColumnId = 2 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "CNN", Component = 3, Generator = new Generator { Id = "7e1602d4-6b26-4dee-b0c3-71a22b946fbc", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "9a38de15-80fe-4e7a-bb99-4bdbeb86a912", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics2", ColumnId = 1 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "CNN", Component = 4, Generator = new Generator { Id = "0ec7a936-798f-44b8-b499-e40e9512867b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "7e20d37a-69ca-46ed-bbb0-d6aeb2d96c4d" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "CX", Component = 1, Generator = new Generator { Id = "3fe33726-591a-43f4-a5a3-c3e18b72deb1", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "ca64682f-fdb7-4661-b329-610c3bffec5c", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "DLN", Component = 1, Generator = new Generator { Id = "59dbb433-d6d7-404d-b3a8-1d54bb5130c9", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "2c004713-9ced-43d4-8121-83aa7c9ddd3f", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "DLN", Component = 3, Generator = new Generator { Id = "3e6f7c6f-99c9-4f4f-a77f-a1d10e4b12ac", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new DateTimeVariable { Id = "f7041c58-158c-4d1e-a5e7-6c26c05f726c", LimitationMin = -7, LimitationMax = 7, AllowNull = false, IsSequence = false, IncrementSequenceValue = 0, IsSequenceRecycling = false, DateModifier = DateGeneratorInterval.Day, DateReferenceBase = DateGeneratorReferenceBase.Now, IncrementSequenceDateModifier = DateGeneratorInterval.Year, DateInputFormat = "yyyyMMdd", DateOutputFormat = "yyyyMMdd", }}}},

new DeIdentificationDataType { Enabled = true, DataType = "FN", Component = 1, Generator = new Generator { Id = "9027d681-a38b-4111-8bd3-0dbba1b69497", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "a488bf14-26ed-4938-8009-7b2fb78c7381", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 2 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "FN", Component = 3, Generator = new Generator { Id = "7fb246ac-fda6-4d20-8fc4-db0746fc2bc1", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "b217a55e-f91a-4a27-a137-70223f51b977", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 2 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "FN", Component = 5, Generator = new Generator { Id = "f1043ed5-becf-4feb-8762-a0929b963248", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "acbe4053-4ccb-4cc6-83b7-91924365a7bc", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 2 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "FT", Component = -1, Generator = new Generator { Id = "98a90a25-edc9-4b07-b7b1-0179dedd3c59", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new UnstructuredDataVariable { Id = "d9fbb66d-2049-4a1d-8bac-eb5925012e0f" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 9, Generator = new Generator { Id = "583cd8e9-33c0-4c51-9e7e-36147d0dab6f", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "a95b9d89-167a-447f-8ed8-dfa4d5d81f18", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 6 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 10, Generator = new Generator { Id = "7435b46b-6b69-498e-aa55-8c29f72ae09a", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "132023f3-8e59-4241-a3ac-3434dcbe3524"}}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 11, Generator = new Generator { Id = "3d40af93-ce39-4a65-8d8d-b6ee3551d76e", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "9e4360b4-664d-4f27-999f-061dee51c8f5", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 7 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 12, Generator = new Generator { Id = "8b12845b-fd9b-49bc-81a3-669fcdd56781", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "9fce1fec-9125-4c07-80a4-f7c32ba49c9e", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 8 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 13, Generator = new Generator { Id = "d177b4de-799a-4b83-b46d-1f40c179b229", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "7f35f6ec-245a-4454-9610-26350777e201", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 9 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 16, Generator = new Generator { Id = "f6a04ac7-8b16-4fad-a53d-6ab641796309", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "0cf0b195-df47-4eb3-a04b-e125539a8076"}}}},

new DeIdentificationDataType { Enabled = true, DataType = "PLN", Component = 1, Generator = new Generator { Id = "7a517617-b74b-4d20-a227-c42b24801d61", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "5a678bb1-ab45-4afd-988a-c8a92a977ce7", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "PPN", Component = 1, Generator = new Generator { Id = "a063d401-f1c1-4b8c-ab8f-6bb7f7e5add5", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "4856cb59-c094-4f7a-8822-54822595cf62", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "PPN", Component = 3, Generator = new Generator { Id = "d5686846-edda-4563-aeab-b7ecb786185b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "a575c606-8c4f-4bd0-b29a-b23a6cc6d896", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics5", ColumnId = 1 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "PPN", Component = 4, Generator = new Generator { Id = "870df279-e95c-41eb-af44-d2d5e657de70", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "d536479a-3121-493c-81eb-a7388356d3c6" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "SAD", Component = 1, Generator = new Generator { Id = "a5ff8562-c495-4b09-be16-9387ab3299e4", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "f18b6e69-a292-4ba7-8172-1cf692761334", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics6", ColumnId = 6 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "SAD", Component = 2, Generator = new Generator { Id = "603b6d12-86f2-4e91-9c1c-eac2ea3a2f49", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "20018d03-399a-4435-9469-a3bc8a3a9380", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics6", ColumnId = 5 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "SAD", Component = 3, Generator = new Generator { Id = "6df172dd-6e84-42b4-a9b3-91a9bc0d478b", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "b92869ca-fbbc-45d9-8044-08fa4453ed66", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics6", ColumnId = 4 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 2, Generator = new Generator { Id = "dbdb0e4d-4fae-428f-9038-06022added14", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "22543c77-8dc4-4de6-a133-c3ffc683ad7a" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 3, Generator = new Generator { Id = "a58263d4-dd40-4945-8519-dc47f500e76d", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics7", ColumnId = 7 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 4, Generator = new Generator { Id = "a2f1a490-cfc2-405c-98fb-42f6f9df5eb5", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "f0d14343-8ade-4202-9ed7-883cdf0f1e5d", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics7", ColumnId = 8 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 5, Generator = new Generator { Id = "a69dd49d-5845-493b-8da1-d2a7a0abfbca", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics7", ColumnId = 9 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 8, Generator = new Generator { Id = "96fd8910-5642-42d9-a6c5-356cd3ad4647", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "be66bcb1-0f16-4a1e-810d-f909506bbde9" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 1, Generator = new Generator { Id = "587290f6-6cf8-4fbf-b1cc-5ab869c64a81", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "0b467b8e-7ed6-4259-9349-ca4e69d4dac5", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 3, Generator = new Generator { Id = "3bac0f87-eb85-4e71-a574-a74221b31455", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "00c5ad04-ab1e-41cd-ba2e-563362b2ab94", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics8", ColumnId = 1 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 4, Generator = new Generator { Id = "9184375f-358c-46e9-83fa-935a2e13a878", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "1d458858-b769-48d2-bf0a-cbec788ebb5e" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XON", Component = 1, Generator = new Generator { Id = "4b067936-c421-47cb-b1c6-cfe1357d5906", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "6b87ec1a-7f9b-49c2-bfe7-ffbf9005dfe0" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XON", Component = 3, Generator = new Generator { Id = "f3ed1332-fa0b-4bef-996b-f300775b9114", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "45356b8e-ef5e-4683-a2eb-2127fdd6666c", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XON", Component = 10, Generator = new Generator { Id = "c4daad75-b001-47b5-9eff-44d98b76a2b6", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StringVariable { Id = "6b33e552-e9ad-4d19-b7d1-d4541c7bae74", LimitationMin = 9, LimitationMax = 9, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XPN", Component = 2, Generator = new Generator { Id = "b7781e59-2654-4799-8d52-c0e234fda563", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new ExcelFileVariable { Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", WorksheetName = "Demographics9", ColumnId = 1 }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XPN", Component = 3, Generator = new Generator { Id = "8e8f0bde-1466-412b-9dd4-c58aed2a4eea", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "f0f79788-1c95-40ba-829c-994e85b06cfa" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 1, Generator = new Generator { Id = "82bbfb0b-82d1-4aff-b531-564e46b1053e", Name = "", Format = "{0}{1}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "f322d85a-c4be-40d6-bb5c-ffcb999dbf08", ValueContent= "555" },
                                new StringVariable { Id = "c9b18edd-8161-4198-988e-89dad60bf7c9", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 4, Generator = new Generator { Id = "43b55837-6199-4129-aff1-d8a13d4c47ae", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "24c6ee47-5bb8-4781-9d16-53f3bf8adf97" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 6, Generator = new Generator { Id = "17fb3423-3a13-4746-a8a6-2643f5d9fb73", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "160951f8-ba94-4b08-a19e-4bc617004f17" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 7, Generator = new Generator { Id = "ff5c7eb7-8da4-4721-b752-d9bf622d89fe", Name = "", Format = "{0}{1}", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>() {
                                new StaticVariable { Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f", ValueContent= "555" },
                                new StringVariable { Id = "84d05d27-9ae1-43e6-a217-c0c0450077ce", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 9, Generator = new Generator { Id = "d81a4863-ec55-4af1-8c62-9fdea05e2f9a", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "f8b8781e-ec78-4a60-a735-2ffbc893ed45" }}}},

new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 12, Generator = new Generator { Id = "43485b85-b854-4326-bb8f-407145bc0de3", Name = "", Format = "", ValueType = GeneratorValueType.Undefined, Variables = new List<Variable>(){new StaticVariable { Id = "7e751372-6aea-4e1c-a8d1-325bac0984e2"}}}}
            });


            // The returned instance is owned solely by the caller, because no reference to it is
            // kept here. The order of entries in both lists follows the order of the array
            // initializers above. Any code that walks the lists therefore sees the PID 3
            // identifier rule first in Fields, and the AD component 1 rule first in DataTypes.
            return result;
        }

        #endregion
    }
}

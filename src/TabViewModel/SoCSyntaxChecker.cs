/*
 * Checks the text inputs of a 2D TDM scheduling flow line by line: SoC, TAM, init2D, core data,
 * configuration, trace, floorplan and schedule files. Each file method skips blank and '#' lines,
 * splits a line at ':' (at '=' for configuration) into key, value and unit, and passes the value
 * to a private pattern checker that returns { status, "Error:text:line", count }. Counts from
 * earlier lines set the expected sizes for later lines, so those keys must come first in a file.
 * The result is a string array: status, a "Kind:text:line" summary, and one entry per error on
 * failure. Some checks leave state behind: CheckedFQ and CheckedATEF are rebuilt from TDM_FQ and
 * MAX_ATE_F lines, and outside the editor the SoC check compares each core type's .cptrace with
 * TI_TIME.
 */
using _2DTDMScheduler.TabViewModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using TDMSLibrary2DSoC;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>
    /// One instance can run several checks, and the fields below carry results from one check to
    /// the next. A check's outcome can therefore depend on which checks ran earlier on the same
    /// instance, for example the WRAPPER line of a TAM file after a SoC check, or handlecptrace
    /// after checkCPtraceSyntaxEditor.
    /// </summary>
    public class SoCSyntaxChecker
    {
        /// <summary>
        /// Island count from the last ISLAND line read by checkSoCSyntax. It is reset to zero at
        /// the start of every SoC check and stays zero when the ISLAND vector fails, because the
        /// failed checker reports a count of "0".
        /// </summary>
        private int IslandNo;
        /// <summary>
        /// Core count from the C line of the last SoC check, also reset to zero at the start of
        /// each SoC check. checkTAMSyntaxSimple reads it for its WRAPPER line, so it holds whatever
        /// the most recent SoC check on this instance found, or zero if no SoC check has run.
        /// </summary>
        private int CoreNo;
        /// <summary>
        /// True for the editor's checks; TDMSLibrary2DSoC.SyntaxChecker sets it false through the
        /// constructor. While it is true, the core-file existence scan under CORETYPE and the
        /// TI_TIME trace gathering are skipped, and each check reports its current line through
        /// ErrorColorLineDef.
        /// </summary>
        private bool EditorCheck = true;
        /// <summary>
        /// Warnings returned by handlecptrace during the TI_TIME check. Each is { "OK",
        /// "Warning:&lt;trace&gt;:&lt;text&gt;", count }. The list is cleared at the start of
        /// checkSoCSyntax and turned into "Check &lt;trace&gt;. &lt;text&gt;" lines of the warning
        /// summary at its end.
        /// </summary>
        List<string[]> cptraceMessagesList = new List<string[]>();
        /// <summary>
        /// Unit lookup by abbreviation. Its entries supply the hashCode that checkUnitsSyntax
        /// compares with the expected code, and the c factor that handlecptrace multiplies by to
        /// bring the trace period and the test times onto one scale.
        /// </summary>
        private GetMetricUnit mu = new GetMetricUnit();
        private string[] baseunits = new string[] {"nm","um","V","MHz","us","uW","um^2" };
        /// <summary>
        /// One entry is appended per checkCPtraceSyntaxEditor call, even for a failed or headerless
        /// file. handlecptrace reads the last entry right after its own call, so that entry always
        /// belongs to the trace it is checking. checkSoCSyntax clears the list at its start.
        /// </summary>
        private List<int> cp_timescale = new List<int>();
        /// <summary>
        /// Time unit abbreviations, paired by index with cp_timescale and appended at the same
        /// moment.
        /// </summary>
        private List<string> cp_timescale_unit = new List<string>();
        /// <summary>
        /// Per column of the last .cptrace checked, the number of samples that are not zero.
        /// </summary>
        private List<int> cpNonZeroCounts = new List<int>();
        /// <summary>
        /// Time unit of the TI_TIME line of the SoC file being checked.
        /// </summary>
        private string tiTimeUnit = "us";
        /// <summary>
        /// Frequency levels rebuilt as a side effect of TDM_FQ lines. checkUnitsSyntax sets the
        /// unit and checkSoCSimpleVectorWithValueSyntax sets the values, each keeping the part the
        /// other stored, so one clean line fills both. checkSoCSyntax starts from a fresh object;
        /// checkInit2DSyntax does not.
        /// </summary>
        private SoCFQLevels checkFQ = new SoCFQLevels();
        /// <summary>
        /// Tester frequency rebuilt the same way from MAX_ATE_F lines: checkUnitsSyntax stores the
        /// unit and checkSoCSimpleValueSyntax stores the number. Only checkTAMSyntaxSimple resets
        /// it, so an init2D check builds on whatever the last TAM check left.
        /// </summary>
        private ATEF checkATEF = new ATEF();
        /// <summary>
        /// Read by callers after a check. Each TDM_FQ line assigns a new object to the field rather
        /// than updating the old one, so a reference taken earlier keeps the earlier levels.
        /// </summary>
        internal SoCFQLevels CheckedFQ { get { return checkFQ; } }
        /// <summary>
        /// Read by callers after a TAM or init2D check. Like CheckedFQ, it returns the object the
        /// last MAX_ATE_F unit or value check assigned.
        /// </summary>
        internal ATEF CheckedATEF { get { return checkATEF; } }
        /// <summary>
        /// CORETYPE values in core order, so entry 0 is the type of C1. It is set only when
        /// EditorCheck is false. The TI_TIME check uses it to find each core's type, and so the
        /// name of the .cptrace file to compare with that core's test times.
        /// </summary>
        List<string> DUTCoreFiles = new List<string>();
        /// <summary>
        /// Set false by a CORETYPE check, outside the editor, that finds a missing
        /// &lt;type&gt;.cptrace. While it is false, TI_TIME gathers no test times. Only the next
        /// CORETYPE check outside the editor sets it back to true; checkSoCSyntax does not reset it
        /// at its start.
        /// </summary>
        private bool cptraceFilesExist = true;
       
        /// <summary>
        /// Editor mode; EditorCheck describes what this mode records and skips.
        /// </summary>
        public SoCSyntaxChecker()
        {
           
        }

        /// <summary>
        /// The only place EditorCheck is assigned, so the mode stays fixed for the life of the
        /// instance.
        /// </summary>
        internal SoCSyntaxChecker(bool editorCheck)
        {
            EditorCheck = editorCheck;
        }

        /// <summary>
        /// Checks a .soc file. Keys are matched exactly and case-sensitively. Unknown keys are
        /// ignored without error, and a repeated key is checked again each time it appears. The
        /// result is { "OK", "Proceed:Syntax OK." } when clean, { "OK", "Warning:..." } when only
        /// optional keys are missing or core traces raise warnings, and otherwise { "FAIL",
        /// "Error:summary", error1, error2, ... }, where each error reads "Error:text:line".
        /// </summary>
        internal string[] checkSoCSyntax(FileViewModel SoCFile)
        {
            // Zero-based line number. It is incremented for every line, skipped or not, so it
            // always equals i; messages add one to report 1-based lines.
            int countlines = 0;
            // Empty what a previous SoC check left in the shared fields. checkATEF is not reset
            // here, and cptraceFilesExist is reset only by a CORETYPE line checked outside the
            // editor.
            cptraceMessagesList.Clear();
            cp_timescale.Clear();
            cp_timescale_unit.Clear();
            checkFQ = new SoCFQLevels();
            // Not changed inside the loop. The result is rebuilt after the loop from the stacks
            // and missing-key lists.
            string[] checkOne = new string[] { "OK", "Proceed:Syntax OK." };
            // Scratch result { status, message, count } of the last checker. It is reused across
            // lines, so a line that fails the colon test writes here without its value being read
            // back.
            string[] checktemp = new string[3];
            string[] checktempunits = new string[3];
            // Messages "Error:text:line" in file order. Each becomes one trailing entry of the
            // failed result, after the two summary slots.
            List<string> errorStack = new List<string>();
            // Two kinds of warning. CORETYPE adds a comma list of core types that lack a .cptrace.
            // TI_TIME adds "<trace>:<text>". The summary tells them apart by the colon.
            List<string> warningStack = new List<string>();
            // Every key seen, duplicates included. After the loop it is compared with SoCParam to
            // find the missing keys.
            List<string> InputStringParameters = new List<string>();

            // All keys this check recognises. MandatoryParam and OptionalParam split them into two
            // groups that lead to an error or a warning when absent.
            List<string> SoCParam = new List<string> { "ISLAND","C","CORETYPE","ISLAND_ASSIGN","V_LEVEL","TDM_FQ",
                "F_ISLAND","TI_TIME","SR_TIME","P_CORE","SP_CORE","P_ISLAND"};
            List<string> MandatoryParam = new List<string> { "ISLAND","C","CORETYPE","ISLAND_ASSIGN","V_LEVEL","TDM_FQ",
                "F_ISLAND","TI_TIME"};
            List<string> OptionalParam = new List<string> { "SR_TIME","P_CORE","SP_CORE","P_ISLAND"};

            // Counts taken from earlier lines and passed to later checks. ISLAND and C give
            // islands and cores; V_LEVEL and TDM_FQ give voltage and frequency levels. Each stays
            // zero until its line is read, so a dependent line placed before it fails its count
            // check.
            int NoOfIslands = 0;
            IslandNo = NoOfIslands;
            int NoOfCores = 0;
            CoreNo = NoOfCores;
            int NoOfVoltageLevels = 0;
            int NoOfFrequencyValues = 0;
            List<string> missingOptionalParams = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingMandParams = new List<string>();

            // The whole file is read at once. An unreadable path raises File.ReadAllLines'
            // exception to the caller, because nothing here catches it.
            string[] lines = File.ReadAllLines(SoCFile.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                // Only lines that are empty, or that start with '#' in the first column, are
                // skipped here. A line of spaces, or an indented comment, goes on to the split
                // below.
                if (lines[i].Length == 0 || (lines[i].StartsWith("#", StringComparison.InvariantCultureIgnoreCase)))
                {
                    countlines++;
                    continue;
                }
                // For example, "TDM_FQ:[(F1) 100 (F2) 200]:u # note" becomes { "TDM_FQ", "[(F1)
                // 100 (F2) 200]", "u" }. The '#' text is dropped first, then ':' separates key,
                // value and unit. A unit is read only when there are exactly three parts.
                string[] temp = lines[i].Trim().Split('#')[0].Trim().Split(':');
                
                // A line with text but no colon is an error; an indented comment leaves no text.
                if (temp.Length < 2)
                {
                    // Only the message of checktemp is used, and it is added to the errors only
                    // when the key text is non-empty.
                    checktemp[0] = "Fail";
                    checktemp[1] = "Error:Check Parameters. Wrong syntax or some value is missing.:" + (countlines + 1);
                    if (temp[0].Length > 0)
                        errorStack.Add(checktemp[1]);
                }
                else
                {
                    // ISLAND must list I1, I2, ... in order; "[I1 I2 I3]" gives 3 islands. A
                    // failed vector returns "0", so every later island-sized check then expects
                    // zero islands.
                    if (temp[0] == "ISLAND")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleVectorSyntax(temp[1], "I", "ISLAND", countlines);
                        NoOfIslands = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        IslandNo = NoOfIslands;
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // C is checked like ISLAND with the prefix C; "[C1 C2]" gives 2 cores. It must
                    // come before CORETYPE, ISLAND_ASSIGN, TI_TIME and the other per-core keys,
                    // which compare their entry counts with it.
                    if (temp[0] == "C")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleVectorSyntax(temp[1], "C", "C", countlines);
                        NoOfCores = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        CoreNo = NoOfCores;
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // CORETYPE pairs each core with a type name, as in "[(C1) t1 (C2) t2]". The
                    // number of cores must equal C's count. Type names are free words and their
                    // number is not checked. Outside the editor, a missing <type>.cptrace turns
                    // the OK result into a warning.
                    if (temp[0] == "CORETYPE")
                    {
                        InputStringParameters.Add(temp[0]);
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        // Empty value prefix with "0": values need no prefix, and the
                        // distinct-value count is not compared because checkVal is false.
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(SoCFile.FilePath,temp[1], tempvar, tempvar2, "CORETYPE", true, false, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        else
                        {
                            // A warning keeps the status OK. Its middle field, the comma list of
                            // types without a trace file, is what goes onto the warning stack.
                            if (checktemp[1].Split(':')[0] == "Warning")
                                warningStack.Add(checktemp[1].Split(':')[1]);
                        }
                    }
                    // ISLAND_ASSIGN maps each core to an island, as in "[(C1) I1 (C2) I2 (C3) I1]"
                    // with 3 cores and 2 islands. There must be exactly as many cores as C gave,
                    // and the distinct islands used must equal ISLAND's count, so every island
                    // needs at least one core.
                    if (temp[0] == "ISLAND_ASSIGN")
                    {
                        InputStringParameters.Add(temp[0]);
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "I"; tempvar2[1] = NoOfIslands.ToString();
                        checktemp = checkSoCSimpleVectorWithValueSyntax(SoCFile.FilePath,temp[1], tempvar, tempvar2, "ISLAND_ASSIGN", true, true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // V_LEVEL lists voltage levels, as in "[(V1) 0.8 (V2) 1.0]" followed by a
                    // unit. Its returned entry count becomes the voltage level count used by
                    // F_ISLAND, TI_TIME, SR_TIME, P_CORE and SP_CORE.
                    if (temp[0] == "V_LEVEL")
                    {
                        InputStringParameters.Add(temp[0]);
                        // Three parts mean a unit was given. That unit's hashCode must be 64 here.
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "V_LEVEL", 64, countlines);
                        else
                        {
                            // A missing unit does not stop the value check, so one line can add
                            // both a unit error and a vector error.
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check V_LEVEL unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "V"; tempvar[1] = "0";
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, "V_LEVEL", false, false, true, countlines);
                        // A failed vector returns "0", leaving zero voltage levels for every later
                        // line.
                        NoOfVoltageLevels = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // TDM_FQ lists frequency levels, as in "[(F1) 100 (F2) 200]" with a unit.
                    // Besides the count for later lines, a clean line rebuilds checkFQ from these
                    // numbers and this unit.
                    if (temp[0] == "TDM_FQ")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "TDM_FQ", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check TDM_FQ unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        // Empty expected count, because checkVar is false and no expected number
                        // of frequencies exists yet.
                        tempvar[0] = "F"; tempvar[1] = "";
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, "TDM_FQ", false, false, true, countlines);
                        NoOfFrequencyValues = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // F_ISLAND gives one value per island and voltage level, with islands outer:
                    // "[(I1,V1) 5 (I1,V2) 8 (I2,V1) 4 (I2,V2) 7]" for 2 islands and 2 levels. Both
                    // counts must match ISLAND and V_LEVEL, so those lines come first.
                    if (temp[0] == "F_ISLAND")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "F_ISLAND", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check F_ISLAND unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "I"; tempvar[1] = NoOfIslands.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "V"; tempvar2[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        checktemp = checkSoCCDoubleVectorWithValueSyntax(temp[1], tempvar, tempvar2,"F_ISLAND",true,true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // TI_TIME gives one value per core, frequency and voltage, with cores outer
                    // and voltage cycling fastest, so C × F × V entries. C, TDM_FQ and V_LEVEL
                    // must be read before it. Outside the editor, the values of each core type's
                    // first core are also compared with that type's .cptrace.
                    if (temp[0] == "TI_TIME")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "TI_TIME", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check TI_TIME unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        string[] tempvar3 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "F"; tempvar2[1] = NoOfFrequencyValues.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar3[0] = "V"; tempvar3[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        // Stored before the vector check because handlecptrace, called from inside
                        // it, converts the test times with this unit. If the unit fails, the field
                        // keeps an earlier check's value, or "us" on a new instance.
                        if (checktempunits[0] == "OK") tiTimeUnit = temp[2].Trim().Split('#')[0].Trim();
                        checktemp = checkSoCCTripleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, tempvar3, "TI_TIME", true, true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        else
                        {
                            // A trace warning arrives as "Warning:<trace>:<text>" and is kept as
                            // "<trace>:<text>". The colon left in it is what the summary uses to
                            // tell it from a CORETYPE warning.
                            if (checktemp[1].Split(':')[0] == "Warning")
                                warningStack.Add(checktemp[1].Split(':')[1]+":"+ checktemp[1].Split(':')[2]);
                        }
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // SR_TIME gives one value per core and voltage level, with cores outer, as in
                    // "[(C1,V1) 2 (C1,V2) 3]" for one core and two levels. Both counts are
                    // compared.
                    if (temp[0] == "SR_TIME")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "SR_TIME", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check SR_TIME unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString();
                        tempvar2[0] = "V"; tempvar2[1] = NoOfVoltageLevels.ToString();
                        checktemp = checkSoCCDoubleVectorWithValueSyntax(temp[1], tempvar, tempvar2, "SR_TIME", true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // P_CORE uses the TI_TIME layout (core, frequency, voltage) but needs unit
                    // code 1. No trace comparison runs for it, because that step checks for the
                    // TI_TIME group name.
                    if (temp[0] == "P_CORE")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "P_CORE", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check P_CORE unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        string[] tempvar3 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "F"; tempvar2[1] = NoOfFrequencyValues.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar3[0] = "V"; tempvar3[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        checktemp = checkSoCCTripleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, tempvar3, "P_CORE", true, true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // SP_CORE has the same layout and unit code as P_CORE, so the same C, TDM_FQ
                    // and V_LEVEL lines must come first.
                    if (temp[0] == "SP_CORE")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "SP_CORE", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check SP_CORE unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        string[] tempvar3 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = NoOfCores.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "F"; tempvar2[1] = NoOfFrequencyValues.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar3[0] = "V"; tempvar3[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        checktemp = checkSoCCTripleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, tempvar3, "SP_CORE", true, true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // P_ISLAND gives one value per island, as in "[(I1) 5 (I2) 3]" with a unit.
                    // The islands must number exactly ISLAND's count, while the values are free
                    // numbers.
                    if (temp[0] == "P_ISLAND")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "P_ISLAND", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check P_ISLAND unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "I"; tempvar[1] = NoOfIslands.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(SoCFile.FilePath, temp[1], tempvar, tempvar2, "P_ISLAND", true, false, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }

                }

                // Editor progress. checkOne is not reassigned in the loop, so this stores
                // "Proceed:Syntax OK.:<line>" for every line that gets this far, leaving the last
                // checked line in ErrorColorLineDef.
                if (EditorCheck)
                {
                    if (checkOne[0] == "OK")
                        SoCFile.ErrorColorLineDef = checkOne[1] + ":" + (countlines+1);
                }
                countlines++;
            }


            // Except yields each missing key once, however often other keys repeat. The two
            // intersections then sort the missing keys into mandatory and optional.
            differences = SoCParam.Except(InputStringParameters).ToList();
            missingMandParams = differences.Intersect(MandatoryParam).ToList();
            missingOptionalParams = differences.Intersect(OptionalParam).ToList();
           

            // Any missing mandatory key, or any line error, fails the whole file. Optional keys
            // and warnings are reported only when there is neither.
            if (missingMandParams.Count > 0 || errorStack.Count > 0)
            {
                // Two summary slots plus one per error. For example, a missing TI_TIME and one bad
                // ISLAND line give { "FAIL", "Error:TI_TIME should incorporated ... There are
                // Vector errors.", "Error:Check syntax in ISLAND.:3" }.
                checkOne = new string[errorStack.Count + 2];
                checkOne[0] = "FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    // Names are joined with ", ", and the sentence is added after the last one.
                    // "V_LEVEL" and "TI_TIME" missing give "V_LEVEL, TI_TIME should incorporated
                    // ...".
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in SoC description. Check file (.soc). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count > 0)
                {
                    checkOne[1] += "There are Vector errors."; 
                    for (int i = 0; i < errorStack.Count; i++)
                    {
                        checkOne[2 + i] = errorStack[i];
                    }
                }
            }
            else
            {
                
                // The status stays "OK" on this branch; only the second slot changes to a warning
                // text.
                if (missingOptionalParams.Count > 0 || warningStack.Count > 0)
                {
                    checkOne[1] = "Warning:";
                    if (missingOptionalParams.Count > 0)
                    {
                        // Each missing optional key is swapped in place for a readable feature
                        // name before joining. P_CORE and SP_CORE map to the same name, so that
                        // name appears twice when both are missing.
                        for (int k = 0; k < missingOptionalParams.Count; k++)
                        {
                            if (missingOptionalParams[k] == "SR_TIME")
                            {
                                missingOptionalParams.RemoveAt(k);
                                missingOptionalParams.Insert(k, "State Retention switch");
                            }
                            if (missingOptionalParams[k] == "P_CORE")
                            {
                                missingOptionalParams.RemoveAt(k);
                                missingOptionalParams.Insert(k, "Power and Thermal measurements");
                            }
                            if (missingOptionalParams[k] == "SP_CORE")
                            {
                                missingOptionalParams.RemoveAt(k);
                                missingOptionalParams.Insert(k, "Power and Thermal measurements");
                            }
                            if (missingOptionalParams[k] == "P_ISLAND")
                            {
                                missingOptionalParams.RemoveAt(k);
                                missingOptionalParams.Insert(k, "Power limit per island ");

                            }
                            if (missingOptionalParams.Count - 1 == k)
                                checkOne[1] += missingOptionalParams[k] + " will be disabled. Check Configuration Tab.";
                            else
                                checkOne[1] += (missingOptionalParams[k] + ", ");
                        }
                        // The ":0" line suffix is added here only when no trace text follows;
                        // otherwise the trace branch below ends the text with it.
                        if (warningStack.Count == 0 && cptraceMessagesList.Count == 0) checkOne[1] += ":0";
                    }
                    // A first warning with a colon ("<trace>:<text>") means TI_TIME trace
                    // warnings, and every collected trace message is listed. A plain type list
                    // means CORETYPE found missing traces. In that case TI_TIME gathered nothing,
                    // because cptraceFilesExist was false.
                    if (warningStack.Count > 0 || cptraceMessagesList.Count > 0)
                    {
                        if (warningStack[0].Split(':').Length > 1)
                        {
                            for (int i = 0; i < cptraceMessagesList.Count; i++)
                            {
                                // Each stored "Warning:<trace>:<text>" adds "Check <trace>.
                                // <text>" and a line break.
                                checkOne[1] += "Check "+cptraceMessagesList[i][1].Split(':')[1] + ". "+cptraceMessagesList[i][1].Split(':')[2]+"\n";
                            }
                            checkOne[1] += "Use of Core Test Power Profile will be disabled. Check Configuration Tab.:0";
                        }
                        else
                            checkOne[1] += "No Core Test Power Profile for " + warningStack[0] + ". This option will be disabled. Check Configuration Tab.:0";
                    }
                }
            }
            return checkOne;
        }
        
        //============================================================================
        //IslandSoCFile Checkings
        private string[] checkSoCSimpleValueSyntax(string input, string group, int countlines)
        {
            // Accepts one unsigned decimal once spaces, tabs and any '#' text are removed: "100"
            // and " 2.5 " pass, while "-1", "1e3" and ".5" fail. The group name doubles as a regex
            // group name, so it must be a valid one.
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            string s = "^(?<" + group + ">\\d+(\\.\\d+)?)$";
            input = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            MatchCollection mm = Regex.Matches(input, s);
            if (mm.Count != 1)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines+1);
            }
            // For MAX_ATE_F, a passing value replaces checkATEF and keeps the unit that the unit
            // check stored earlier on the same line.
            if (group == "MAX_ATE_F" && errorCheck[0] != "Fail") checkATEF = new ATEF(Double.Parse(mm[0].Value, CultureInfo.InvariantCulture.NumberFormat), checkATEF.Unit);
            return errorCheck;
        }
        /// <summary>
        /// Checks "[name value name value ...]" lists, used by init2D Island lines and by REF_TECH.
        /// The bracket test runs on the space-free text, where it only needs word characters ending
        /// in a digit. Pairs are then read from the spaced text as a word, one whitespace and a
        /// number. The count slot is never filled and stays "0".
        /// </summary>
        private string[] checkIslandDefinitionSyntax(string input, string group, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK", "0" };
            List<string> var = new List<string>();
            List<string> val = new List<string>();
            // On the space-free text this is loose: "[C12C34]" passes as a single group run. The
            // real pair reading happens with pattern on the spaced copy.
            string s = "^\\[(?<" + group + ">\\w+\\d+)*\\]$";
            string pattern = @"(?<variable>\w+\s)(?<value>\d+)";
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            // Brackets are removed and tabs turned into spaces, but spaces are kept, because the
            // pair pattern needs the whitespace between a name and its value: "C1 2 C3 4" yields
            // the names "C1 " and "C3 " and the values 2 and 4.
            string input3 = input.Replace("[", "").Replace("]", "").Replace("\t"," ").Split('#')[0];
            Regex myreg = new Regex(pattern);
            // Group numbers are fetched once. Each match below is then read by group name, and
            // groups that captured nothing are skipped.
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            // The bracket pattern is anchored at both ends, so there is at most one match; zero
            // matches fails the line.
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("variable") && match2.Groups[gnum].Value != "")
                                    var.Add(match2.Groups[gnum].Value);
                                if (gname.Equals("value") && match2.Groups[gnum].Value != "")
                                    val.Add(match2.Groups[gnum].Value);
                            }
                        }
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                    }
                }
                if (var.Count() != val.Count())
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            return errorCheck;
        }

        /// <summary>
        /// Checks a bracketed list of plain numbers, as in "[10 20 2.5 4]". When check is true, the
        /// list must hold exactly No numbers; GEOMETRY asks for 4.
        /// </summary>
        private string[] checkVectorOfValuesSyntax(string input, string group, int No,bool check , int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            List<string> val = new List<string>();
            string s = "^\\[(?<" + group + ">\\d+(\\.\\d+)?)*\\]$";
            string pattern = @"(?<" + group + @">\d+(\.\d+)?)";
            // On the space-free copy the numbers run together, so it only proves the bracket holds
            // digits and dots. The count comes from matching numbers one by one in the spaced
            // copy.
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input.Replace("[", "").Replace("]", "").Replace("\t"," ").Split('#')[0];
            Regex myreg = new Regex(pattern);
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals(group) && match2.Groups[gnum].Value != "")
                                    val.Add(match2.Groups[gnum].Value);
                            }
                        }
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                    }
                }
                // With check false any count passes, including an empty "[]".
                if (check)
                {
                    if (val.Count() != No)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            return errorCheck;
        }
        /// <summary>
        /// Checks a list of consecutively numbered tags, the symbol followed by 1, 2, 3 ..., as in
        /// "[B1 B2 B3]" for symbol B, and returns the count ("3" here) in slot 2. An empty "[]"
        /// passes with count 0. Any failure leaves the count at "0".
        /// </summary>
        private string[] checkSoCSimpleVectorSyntax(string input, string symbol, string group ,int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            int no = 1;
            string s = "^(\\[){1}(?<" + group + ">"+symbol+"\\d+)*(\\]){1}$";
            string pattern = "(?<" + group + ">"+symbol+"\\d+)";
            Regex myreg = new Regex(pattern);
            // Tags are read from the space-free text, so "[I1 I3]" fails at I3 because I2 is
            // expected, and "[I1 2]" is read as the single tag I12.
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals(group) && match2.Groups[gnum].Value != "")
                                {
                                    // no is the next expected number. The first mismatch stops the
                                    // scan of this and all later tags.
                                    if (!match2.Groups[gnum].Value.Equals(symbol + no.ToString()))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    no++;
                                }
                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        // no is now one past the last accepted tag, so no - 1 is the tag count.
                        if (errorCheck[0] == "OK")
                            errorCheck[2] = (no - 1).ToString();
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            return errorCheck;
        }
        /// <summary>
        /// Checks FACTOR: a bracket of tagged numbers, with tags (A), (T), (P) or (SP) and each tag
        /// separated from its number by one space, as in "[(A) 1 (T) 1.2 (P) 0.9 (SP) 1]". The
        /// pattern ignores spacing; the split afterwards needs exactly eight tokens. Numbers are
        /// parsed with Double.TryParse in the current culture.
        /// </summary>
        private string[] checkCoreFactorSyntax(string input, string group ,int countlines)
        {
            double val = 0;
            bool parseCheck = true;
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            string s = "^\\[(?<factor>\\([ATP]\\)\\d+|\\(SP\\)\\d+)*\\]$";
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                // Splits the original text so that the spaces survive. The pattern has already
                // proven that a '[' and a ']' are present.
                string[] temp1 = input.Split('[');
                string[] temp2 = temp1[1].Split(']');
                string temp3 = temp2[0].Trim().Replace("\t", " ");
                string[] temp = temp3.Split(' ');
                // Four pairs written "(A) 1" give eight tokens. Writing them joined, as "(A)1",
                // gives four, and the line fails with the spacing message.
                if (temp.Length == 8)
                {
                    List<string> var = new List<string>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        // Tokens holding A, T or P are tags, and (SP) is covered by its P. Every
                        // other non-empty token must parse as a number.
                        if (!temp[i].Contains("A") && !temp[i].Contains("T") && !temp[i].Contains("P") && !temp[i].Contains("SP") && temp[i] != "")
                        {
                            parseCheck = Double.TryParse(temp[i], out val);
                        }
                        // parseCheck keeps its last value across tag tokens, so after a bad number
                        // the same message is written again on each later token.
                        if (!parseCheck)
                        {
                            errorCheck[0] = "Fail";
                            errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                        }
                    }
                }
                else
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                }
                
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            return errorCheck;
        }

        /// <summary>
        /// Checks "[(X1) v (X2) v ...]", where X is symbol1[0] and each value is symbol2[0]
        /// followed by a number, or by a word for CORETYPE. The indexes must run 1, 2, 3 ... in
        /// order. Slot 2 returns the entry count. For CORETYPE outside the editor it also records
        /// the core types and looks for their traces; for TDM_FQ it rebuilds checkFQ.
        /// </summary>
        private string[] checkSoCSimpleVectorWithValueSyntax(string SOCName, string input, string[] symbol1, string[] symbol2, string group, bool checkVar, bool checkVal, bool checkEquality, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            int no = 1;
            string s=""; string pattern="";
            List<string> val = new List<string>();
            // CORETYPE values are names (\w+) with no prefix. All other groups take their value
            // prefix and then a number with an optional fraction.
            if (group == "CORETYPE")
            {
                s = "^(\\[){1}(?<" + group + ">\\(" + symbol1[0] + "\\d+\\)" + symbol2[0] + "\\w+)*(\\]){1}$";
                pattern = @"(?<variable>\(" + symbol1[0] + @"\d+\))(?<value>" + symbol2[0] + @"\w+)";
            }
            else
            {
                s = "^(\\[){1}(?<" + group + ">\\(" + symbol1[0] + "\\d+\\)" + symbol2[0] + "\\d+(\\.\\d+)?)*(\\]){1}$";
                pattern = @"(?<variable>\(" + symbol1[0] + @"\d+\))(?<value>" + symbol2[0] + @"\d+(\.\d+)?)";
            }

            // The space-free copy feeds the anchored test and the bracket-free copy feeds the
            // entry pattern, so "(C1) I1 (C2) I2" is read as "(C1)I1(C2)I2".
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            Regex myreg = new Regex(pattern);
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("variable") && match2.Groups[gnum].Value != "")
                                {
                                    // The expected text is "(", the symbol, the next index and
                                    // ")", such as "(C2)" for the second entry.
                                    if (!match2.Groups[gnum].Value.Equals("(" + symbol1[0] + no.ToString() + ")"))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    no++;
                                }
                                if (gname.Equals("value") && match2.Groups[gnum].Value != "")
                                {
                                    val.Add(match2.Groups[gnum].Value);
                                }

                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // checkEquality compares the entries seen with the values collected.
                            // checkVar compares the entry count with symbol1[1], which must then
                            // parse as an integer.
                            if ((checkEquality) && (no-1 != val.Count()))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar) && (no-1 != Int32.Parse(symbol1[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            // This counts distinct values, not entries: ISLAND_ASSIGN with I1, I2,
                            // I1 counts 2 and must equal the island count.
                            if ((checkVal) && (val.Distinct().Count() != Int32.Parse(symbol2[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // Entry count, which the callers of V_LEVEL, TDM_FQ and FQ keep as a
                            // level count.
                            errorCheck[2] = val.Count().ToString();
                            // Outside the editor only. The type of core n becomes DUTCoreFiles[n -
                            // 1], and each distinct type needs a <type>.cptrace in the folder of
                            // the file being checked.
                            if (group == "CORETYPE" && !EditorCheck)
                            {
                                string notvalidfiles = "";
                                cptraceFilesExist = true;
                                DUTCoreFiles = val;
                                List<string> distinctcores = val.Distinct().ToList();
                                
                                foreach (string core in distinctcores)
                                {
                                        // The trace name is the type exactly as written plus
                                        // ".cptrace", looked up beside the checked file rather
                                        // than in the working directory.
                                        if (!File.Exists(Path.Combine(Path.GetDirectoryName(SOCName), core + ".cptrace")))
                                        {
                                        cptraceFilesExist = false;
                                        // Missing types are joined with ", ", giving for example
                                        // "t1, t3".
                                        if (notvalidfiles == "") notvalidfiles = core; else notvalidfiles = notvalidfiles + ", " + core;
                                        }
                                }
                                if (!cptraceFilesExist)
                                {
                                    // Missing traces do not fail the line. The status stays OK and
                                    // slot 1 becomes "Warning:<types>:<line>", which
                                    // checkSoCSyntax turns into a warning.
                                    errorCheck[0] = "OK";
                                    errorCheck[1] = "Warning:" + notvalidfiles + ":" + (countlines + 1);
                                }
                            }
                            else if (group == "TDM_FQ")
                            {
                                // Only reached for TDM_FQ, or for CORETYPE in the editor, which
                                // falls through the branch above without matching this one.
                                float[] temparray = new float[val.Count()];
                                for(int i = 0; i < temparray.Length; i++)
                                {
                                    temparray[i] = float.Parse(val[i], CultureInfo.InvariantCulture.NumberFormat);
                                }
                                // checkFQ gets these values and keeps the unit that
                                // checkUnitsSyntax stored earlier on the same line.
                                checkFQ = new SoCFQLevels(temparray, checkFQ.Unit);
                            }
                        }

                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            // Spacing check, run only on an OK result. The text inside the brackets, split at
            // single spaces with tabs treated as spaces, must give two tokens per entry. "[(C1) I1
            // (C2) I2]" gives 4 tokens for 2 entries and passes; "[(C1)I1 (C2)I2]" gives 2 and
            // fails.
            if (errorCheck[0] == "OK")
            {
                string[] temp1 = input.Split('[');
                string[] temp2 = temp1[1].Split(']');
                string temp3 = temp2[0].Trim().Replace("\t", " ");
                string[] temp = temp3.Split(' ');
                // A doubled space leaves an empty token, which also breaks the
                // two-tokens-per-entry count.
                if (temp.Length == 2 * val.Count())
                {
                    List<string> templist = new List<string>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        // Tokens without the symbol letter are taken as values.
                        if (!temp[i].Contains(symbol1[0]) && temp[i] != "")
                        {
                            templist.Add(temp[i]);
                        }
                    }
                    // Each such token must equal one of the values parsed by the pattern, so stray
                    // text between entries fails with the spacing message.
                    if (templist.Except(val).Count() > 0)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                    }
                }
                else
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                }
            }
            return errorCheck;
        }
        /// <summary>
        /// Variant used by V_ASSIGN: entries "(X&lt;n&gt;)Y&lt;m&gt;" may come in any order and may
        /// repeat, and there is no index sequence and no spacing check. "[(I1)V1 (I2)V2 (I3)V1]"
        /// with 3 islands and 2 levels passes. The same list with islands I1, I1, I3 fails, because
        /// it has only 2 distinct islands.
        /// </summary>
        private string[] checkSoCFreeSimpleVectorWithValueSyntax(string input, string[] symbol1, string[] symbol2, string group, bool checkVar, bool checkVal, bool checkEquality, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            List<string> var = new List<string>();
            List<string> val = new List<string>();
            string s = "^(\\[){1}(?<" + group + ">\\(" + symbol1[0] + "\\d+\\)" + symbol2[0] + "\\d+(\\.\\d+)?)*(\\]){1}$";
            string pattern = @"(?<variable>\(" + symbol1[0] + @"\d+\))(?<value>" + symbol2[0] + @"\d+(\.\d+)?)";
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            Regex myreg = new Regex(pattern);
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("variable") && match2.Groups[gnum].Value != "")
                                {
                                    var.Add(match2.Groups[gnum].Value);
                                }
                                if (gname.Equals("value") && match2.Groups[gnum].Value != "")
                                {
                                    val.Add(match2.Groups[gnum].Value);
                                }

                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            if ((checkEquality) && (var.Count() != val.Count()))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            // This counts distinct variables, so each island must appear at least
                            // once, and no other island name may appear.
                            if ((checkVar) && (var.Distinct().Count() != Int32.Parse(symbol1[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVal) && (val.Distinct().Count() != Int32.Parse(symbol2[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                            errorCheck[2] = val.Count().ToString();
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }

            return errorCheck;
        }

        /// <summary>
        /// Checks a two-index table "[(A1,B1) v (A1,B2) v ...]", with the symbol1 index outer and
        /// the symbol2 index cycling fastest; symbol2[1] gives the length of the inner cycle. With
        /// 2 and 2 the order is (I1,V1) (I1,V2) (I2,V1) (I2,V2). After the fourth entry no1 = 3 and
        /// no2 = 3, and (3 - 1) × (3 - 1) = 4 matches the four values.
        /// </summary>
        private string[] checkSoCCDoubleVectorWithValueSyntax(string input, string[] symbol1, string[] symbol2, string group, bool checkVar1, bool checkVar2, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            // no1 is the next expected outer index and no2 the next expected inner index.
            int no1 = 1;
            int no2 = 1;
            List<string> val = new List<string>();
            List<string> distinctval = new List<string>();
            string s = "^\\[{1}(?<" + group + ">\\(" + symbol1[0] + "\\d+," + symbol2[0] + "\\d+\\)\\d+(\\.\\d+)?)*\\]$";
            // var1 captures "(I<n>" and var2 captures "V<m>)", so the comma splits the two
            // indexes.
            string pattern = @"(?<var1>\(" + symbol1[0] + @"\d+),(?<var2>" + symbol2[0] + @"\d+\))(?<value>\d+(\.\d+)?)";
            Regex myreg = new Regex(pattern);
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("var1") && match2.Groups[gnum].Value != "")
                                {
                                    if (!match2.Groups[gnum].Value.Equals("(" + symbol1[0] + no1.ToString()))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    // The inner index wraps back to 1 when the previous entry
                                    // finished a row.
                                    if (no2 > Int32.Parse(symbol2[1]))
                                        no2 = 1;
                                }
                                if (gname.Equals("var2") && match2.Groups[gnum].Value != "")
                                {
                                    if (!match2.Groups[gnum].Value.Equals(symbol2[0] + no2.ToString() + ")"))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    no2++;

                                    // Finishing a row advances the outer index. no2 keeps its
                                    // overflow value until the next entry's var1 resets it, so at
                                    // the end no2 - 1 is the row length.
                                    if (no2 > Int32.Parse(symbol2[1]))
                                        no1++;
                                }
                                if (gname.Equals("value") && match2.Groups[gnum].Value != "")
                                {
                                    val.Add(match2.Groups[gnum].Value);
                                }
                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // The entries must form a full rectangle. Three entries (I1,V1)
                            // (I1,V2) (I2,V1) leave no1 = 2 and no2 = 2, and 1 × 1 ≠ 3, so a
                            // partial table fails here.
                            if ((no1 - 1) * (no2 - 1) != val.Count())
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            // checkVar1 and checkVar2 tie the table size to the island, core or
                            // voltage counts from earlier lines.
                            if ((checkVar1) && (no1-1 != Int32.Parse(symbol1[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar2) && (no2-1 != Int32.Parse(symbol2[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                            errorCheck[2] = val.Count().ToString();
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }
            // Same spacing rule as the single-index check: two tokens per entry, "(I1,V1)" and its
            // value, so no space may appear inside the parentheses.
            if (errorCheck[0] == "OK")
            {
                string[] temp1 = input.Split('[');
                string[] temp2 = temp1[1].Split(']');
                string temp3 = temp2[0].Trim().Replace("\t", " ");
                string[] temp = temp3.Split(' ');
                if (temp.Length == 2 * val.Count())
                {
                    List<string> templist = new List<string>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (!temp[i].Contains(symbol1[0]) && temp[i] != "")
                        {
                            templist.Add(temp[i]);
                        }
                    }
                    if (templist.Except(val).Count() > 0)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                    }
                }
                else
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                }
            }
            return errorCheck;
        }
        /// <summary>
        /// Like the check above, but the first index cycles fastest: "(F1,V1) (F2,V1) (F1,V2)
        /// (F2,V2)" for 2 and 2. symbol1[1] gives the cycle length. no1_n remembers the highest
        /// first index reached, because no1 itself wraps back to 1. Used by the core data file's
        /// TI_TIME and P_CORE.
        /// </summary>
        private string[] checkSoCCDoubleVectorWithValueSyntaxInverted(string input, string[] symbol1, string[] symbol2, string group, bool checkVar1, bool checkVar2, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            int no1 = 1;
            int no2 = 1;
            // One past the largest first index seen; after the example above it is 3.
            int no1_n = 1;
            List<string> val = new List<string>();
            List<string> distinctval = new List<string>();
            string s = "^\\[{1}(?<" + group + ">\\(" + symbol1[0] + "\\d+," + symbol2[0] + "\\d+\\)\\d+(\\.\\d+)?)*\\]$";
            string pattern = @"(?<var1>\(" + symbol1[0] + @"\d+),(?<var2>" + symbol2[0] + @"\d+\))(?<value>\d+(\.\d+)?)";
            Regex myreg = new Regex(pattern);
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("var1") && match2.Groups[gnum].Value.Length != 0)
                                {
                                    if (!match2.Groups[gnum].Value.Equals("(" + symbol1[0] + no1.ToString(CultureInfo.InvariantCulture.NumberFormat)))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    // In the example, entry 1 moves no1 to 2, and entry 2 moves it
                                    // to 3, which exceeds the count 2 and wraps it to 1 while
                                    // no1_n keeps 3.
                                    no1++;
                                    if (no1 > no1_n)
                                        no1_n = no1;

                                    if (no1 > Int32.Parse(symbol1[1], CultureInfo.InvariantCulture.NumberFormat))
                                        no1 = 1;
                                }
                                if (gname.Equals("var2") && match2.Groups[gnum].Value.Length != 0)
                                {
                                    if (!match2.Groups[gnum].Value.Equals(symbol2[0] + no2.ToString(CultureInfo.InvariantCulture.NumberFormat) +")"))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    // The second index advances only when the first has just
                                    // wrapped to 1, after the last entry of a column. In the
                                    // example, no2 goes to 2 after entry 2 and to 3 after entry 4.
                                    if (no1 == 1)
                                        no2++;
                                }
                                if (gname.Equals("value") && match2.Groups[gnum].Value.Length != 0)
                                {
                                    val.Add(match2.Groups[gnum].Value);
                                }
                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // Full rectangle check: (3 - 1) × (3 - 1) = 4 in the example. Stopping
                            // after (F1,V2) leaves no1_n = 3 and no2 = 2, giving 2 ≠ 3 values.
                            if ((no1_n - 1) * (no2 - 1) != val.Count())
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar1) && ((no1_n - 1) != Int32.Parse(symbol1[1], CultureInfo.InvariantCulture.NumberFormat)))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar2) && ((no2 - 1) != Int32.Parse(symbol2[1], CultureInfo.InvariantCulture.NumberFormat)))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                            errorCheck[2] = val.Count().ToString(CultureInfo.InvariantCulture.NumberFormat);
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }
            // Spacing rule shared with the other table checks: one "(F1,V1)" token and one value
            // token per entry.
            if (errorCheck[0] == "OK")
            {
                string[] temp1 = input.Split('[');
                string[] temp2 = temp1[1].Split(']');
                string temp3 = temp2[0].Trim().Replace("\t", " ");
                string[] temp = temp3.Split(' ');
                if (temp.Length == 2 * val.Count())
                {
                    List<string> templist = new List<string>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (!temp[i].Contains(symbol1[0]) && temp[i] != "")
                        {
                            templist.Add(temp[i]);
                        }
                    }
                    if (templist.Except(val).Count() > 0)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                    }
                }
                else
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                }
            }
            return errorCheck;
        }
        /// <summary>
        /// Checks a three-index table "(A&lt;n&gt;,B&lt;m&gt;,C&lt;k&gt;)value", with the first
        /// index outer and the third cycling fastest; symbol2[1] and symbol3[1] give the inner
        /// cycle lengths. Used for the SoC file's TI_TIME, P_CORE and SP_CORE. For TI_TIME outside
        /// the editor, it also gathers each core type's first-core test times and checks them
        /// against that type's .cptrace through handlecptrace.
        /// </summary>
        private string[] checkSoCCTripleVectorWithValueSyntax(string SOCName, string input, string[] symbol1, string[] symbol2, string[] symbol3, string group, bool checkVar1, bool checkVar2, bool checkVar3, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0"};
            // Worked example with 1 core, 2 frequencies and 2 voltages: (C1,F1,V1) (C1,F1,V2)
            // (C1,F2,V1) (C1,F2,V2). After entry 2, no3 = 3 and no2 = 2. Entry 3's var2 resets no3
            // to 1. After entry 4, no3 = 3, no2 = 3 and no1 = 2, and 1 × 2 × 2 = 4 values.
            int no1 = 1;
            int no2 = 1;
            int no3 = 1;
            List<string> val = new List<string>();
            // Core types whose trace has already been compared, so that each type is compared
            // once, using its lowest-numbered core.
            List<string> distinctval = new List<string>();
            // Test times of the core being read, in file order, handed to handlecptrace when the
            // core's last entry is reached.
            List<string> temptime = new List<string>();
            string s = "^\\[{1}(?<" + group + ">\\(" + symbol1[0] + "\\d+," + symbol2[0] + "\\d+," + symbol3[0] + "\\d+\\)\\d+(\\.\\d+)?)*\\]$";
            string pattern = @"(?<var1>\(" + symbol1[0] + @"\d+,)(?<var2>" + symbol2[0] + @"\d+,)(?<var3>" + symbol3[0] + @"\d+\))(?<value>\d+(\.\d+)?)";
            Regex myreg = new Regex(pattern);
            string input2 = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            string input3 = input2.Replace("[", "").Replace("]", "");
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input2, s);
            if (mm.Count == 1)
            {
                foreach (Match match in Regex.Matches(input2, s))
                {
                    if (match.Success)
                    {
                        foreach (Match match2 in Regex.Matches(input3, pattern))
                        {
                            foreach (var gnum in gnums)
                            {
                                string gname = myreg.GroupNameFromNumber(gnum);
                                if (gname.Equals("var1") && match2.Groups[gnum].Value != "")
                                {
                                    if (!match2.Groups[gnum].Value.Equals("(" + symbol1[0] + no1.ToString() + ","))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    // A new core starts again at frequency 1 once both inner
                                    // cycles finished on the previous entry.
                                    if ((no3 > Int32.Parse(symbol3[1])) && (no2 > Int32.Parse(symbol2[1])))
                                    {
                                        no2 = 1;
                                    }
                                }
                                if (gname.Equals("var2") && match2.Groups[gnum].Value != "")
                                {
                                    if (!match2.Groups[gnum].Value.Equals(symbol2[0] + no2.ToString() + ","))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    // The voltage wraps to 1 at the start of each entry that
                                    // follows a finished voltage cycle.
                                    if (no3 > Int32.Parse(symbol3[1]))
                                        no3 = 1;
                                }
                                if (gname.Equals("var3") && match2.Groups[gnum].Value != "")
                                {
                                    if (!match2.Groups[gnum].Value.Equals(symbol3[0] + no3.ToString() + ")"))
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                                        break;
                                    }
                                    no3++;
                                    // Finishing a voltage cycle advances the frequency; finishing
                                    // both cycles advances the core.
                                    if (no3 > Int32.Parse(symbol3[1]))
                                        no2++;
                                    if ((no3 > Int32.Parse(symbol3[1])) && (no2 > Int32.Parse(symbol2[1])))
                                        no1++;
                                }
                                if (gname.Equals("value") && match2.Groups[gnum].Value != "")
                                {
                                    val.Add(match2.Groups[gnum].Value);
                                    // Only for TI_TIME outside the editor, and only when every
                                    // core type has a trace. no1 - 1 <= DUTCoreFiles.Count keeps
                                    // the core lookups inside the CORETYPE list.
                                    if (group == "TI_TIME" && cptraceFilesExist && no1 - 1 <= DUTCoreFiles.Count && !EditorCheck)
                                    {
                                        // Both cycles have just finished, so no1 already points
                                        // past this core, and its index in DUTCoreFiles is no1 -
                                        // 2. With 2 frequencies and 2 voltages, C1's fourth value
                                        // completes its four test times and sends them to C1's
                                        // type trace.
                                        if ((no3 > Int32.Parse(symbol3[1])) && (no2 > Int32.Parse(symbol2[1])))
                                        {
                                            if (!distinctval.Contains(DUTCoreFiles[no1 - 2]))
                                            {
                                                temptime.Add(match2.Groups[gnum].Value);
                                                distinctval.Add(DUTCoreFiles[no1 - 2]);
                                                // The trace is named <type>.cptrace and sits beside
                                                // the file being checked. handlecptrace also
                                                // rechecks the trace's syntax.
                                                string[] retString = handlecptrace(Path.Combine(Path.GetDirectoryName(SOCName), DUTCoreFiles[no1 - 2] + ".cptrace"), temptime);
                                                if (retString[1].Split(':')[0] == "Warning")
                                                {
                                                    // A warning keeps the status OK, so the scan goes
                                                    // on. The list keeps every warning, while errorCheck
                                                    // holds only the latest, which is what the caller
                                                    // sees.
                                                    cptraceMessagesList.Add(retString);
                                                    errorCheck = retString;
                                                }
                                                // Emptied after each handled core, so the next core
                                                // starts with an empty list.
                                                temptime.Clear();
                                            }
                                        }
                                        else
                                        {
                                            // Values of a core whose type was already compared are
                                            // not gathered. no1 <= DUTCoreFiles.Count keeps the
                                            // lookup inside the list.
                                            if (no1 <= DUTCoreFiles.Count && !distinctval.Contains(DUTCoreFiles[no1 - 1]))
                                                temptime.Add(match2.Groups[gnum].Value);
                                        }

                                    }
                                }

                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // A partial table fails here even when every index read so far was in
                            // order.
                            if ((no1 - 1) * (no2 - 1) * (no3 - 1) != val.Count())
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar1) && (no1-1 != Int32.Parse(symbol1[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol1[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar2) && (no2-1 != Int32.Parse(symbol2[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }
                            if ((checkVar3) && (no3-1 != Int32.Parse(symbol3[1])))
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in " + group + ". Inconcistency in " + symbol2[0] + ".:" + (countlines + 1);
                                break;
                            }

                        }
                        if (errorCheck[0] == "OK")
                            errorCheck[2] = val.Count().ToString();
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
                        break;
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in " + group + ".:" + (countlines + 1);
            }
            // Spacing rule: two tokens per entry, "(C1,F1,V1)" and its value. Any space inside the
            // parentheses adds a token and fails the line.
            if (errorCheck[0] == "OK")
            {
                string[] temp1 = input.Split('[');
                string[] temp2 = temp1[1].Split(']');
                string temp3 = temp2[0].Trim().Replace("\t", " ");
                string[] temp = temp3.Split(' ');
                if (temp.Length == 2 * val.Count())
                {
                    List<string> templist = new List<string>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (!temp[i].Contains(symbol1[0]) && temp[i] != "")
                        {
                            templist.Add(temp[i]);
                        }
                    }
                    if (templist.Except(val).Count() > 0)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                    }
                }
                else
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check spaces between values in " + group + ".:" + (countlines + 1);
                }
            }
            return errorCheck;
        }

        /// <summary>
        /// Accepts exactly one unit abbreviation from the fixed list, case-sensitively, after
        /// spaces and '#' text are removed. It then requires that unit's hashCode to equal
        /// uhashcode, so a listed unit with another code fails, and the message shows the unit
        /// followed by '?'. Callers pass one code per key; TDM_FQ, FQ, F_ISLAND, ATE_F and
        /// MAX_ATE_F all pass 16.
        /// </summary>
        private string[] checkUnitsSyntax(string input, string group, int uhashcode, int countlines)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK","0" };
            // Every alternative is anchored, so "ms" matches only when it is the whole input, and
            // "mms" or "MS" matches nothing.
            string s = "(?<" + group + ">^m$|^cm$|^mm$|^um$|^nm$|^V$|^mV$|^uV$|^GHz$|^MHz$|^KHz$|^Hz$|^s$|^ms$|^us$|^ns$|^ps$|^KW$|^W$|^mW$|^uW$|^nW$)";
            Regex myreg = new Regex(s);
            input = input.Trim().Replace(" ", "").Replace("\t", "").Split('#')[0];
            int[] gnums = myreg.GetGroupNumbers();
            MatchCollection mm = Regex.Matches(input, s);
            if (mm.Count != 1)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check " + group + " unit definition.:" + (countlines + 1);
            }
            else
            {
                foreach (Match match2 in Regex.Matches(input, s))
                {
                    foreach (var gnum in gnums)
                    {
                        string gname = myreg.GroupNameFromNumber(gnum);
                        if (gname.Equals(group) && match2.Groups[gnum].Value != "")
                        {
                            //validation of BaseUnit here,
                            MetricUnit parsedUnit = mu.unitsByAbrev[match2.Groups[gnum].Value];
                            // The lookup uses the same text that matched the list, so only
                            // abbreviations present in both the list and the lookup reach this
                            // comparison.
                            if (parsedUnit.hashCode() != uhashcode)
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check " + group + " unit dimension (" + match2.Groups[gnum].Value + "?).:" + (countlines + 1);
                            }
                            else
                            {
                                // A passing unit also updates checkFQ or checkATEF and keeps the
                                // values those already hold, so the value check can come before or
                                // after it.
                                if (group == "TDM_FQ")
                                    checkFQ = new SoCFQLevels(checkFQ.SoCTDMFQ, parsedUnit.abbrev);
                                if (group == "MAX_ATE_F")
                                    checkATEF = new ATEF(checkATEF.F, parsedUnit.abbrev);
                            }
                        }
                    }
                }
            }

            return errorCheck;
        }

        //TAMFile Checkings
        internal string[] checkTAMSyntaxSimple(FileViewModel TAMFile)
        {
            // Checks a .tam file. MAX_ATE_F, BUS and BUS_ASSIGN are required, and BUS_LINES and
            // WRAPPER are optional. The result is { "OK", "Proceed:Syntax OK. " }, { "OK",
            // "Warning:...:0" } when an optional key is missing, or { "FAIL", "Error:...:0",
            // errors... }. Starting from a fresh ATEF means CheckedATEF then reflects only this
            // file's MAX_ATE_F line.
            checkATEF = new ATEF();
            int countlines = 0;
            string[] checkOne = new string[] { "OK", "Proceed:Syntax OK. "};
            string[] checktemp = new string[3];
            List<string> errorStack = new List<string>();
            string[] checktempunits = new string[3];
            List<string> InputStringParameters = new List<string>();

            List<string> SoCParam = new List<string> { "MAX_ATE_F", "BUS", "BUS_ASSIGN", "BUS_LINES","WRAPPER" };
            List<string> MandatoryParam = new List<string> { "MAX_ATE_F", "BUS", "BUS_ASSIGN" };
            List<string> OptionalParam = new List<string> {"BUS_LINES","WRAPPER"};

            int NoOfBuses = 0;
            List<string> missingMandParams = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingOptionalParams = new List<string>();

            string[] lines = File.ReadAllLines(TAMFile.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0 || (lines[i].StartsWith("#", StringComparison.InvariantCultureIgnoreCase)))
                {
                    countlines++;
                    continue;
                }
                // Key, value and unit at ':'. "MAX_ATE_F:200:u" gives { "MAX_ATE_F", "200", "u" },
                // and the unit must pass code 16.
                string[] temp = lines[i].Split('#')[0].Trim().Split(':');
                if (temp.Length < 2)
                {
                    checktemp[0] = "Fail";
                    checktemp[1] = "Error:Check Parameters. Wrong syntax or some value is missing.:" + (countlines + 1);
                    if (temp[0].Length > 0)
                        errorStack.Add(checktemp[1]);
                }
                else
                {
                    // The unit is checked first, storing the unit in checkATEF; the value check
                    // then stores the number and keeps that unit.
                    if (temp[0] == "MAX_ATE_F")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "MAX_ATE_F", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check MAX_ATE_F unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "MAX_ATE_F", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // BUS numbers the buses B1, B2, ... in order, as in "[B1 B2]". A gap or a
                    // reordering fails the line.
                    if (temp[0] == "BUS")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleVectorSyntax(temp[1], "B", "BUS",countlines);
                        NoOfBuses = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // BUS_ASSIGN pairs cores with buses, as in "[(C1) B1 (C2) B2 (C3) B1]". All
                    // count checks are off, so only the C1, C2 ... order, the B prefix and the
                    // one-space layout are checked.
                    if (temp[0] == "BUS_ASSIGN")
                    {
                        InputStringParameters.Add(temp[0]);
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = "0";
                        tempvar2[0] = "B"; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(TAMFile.FilePath, temp[1], tempvar, tempvar2, "BUS_ASSIGN", false, false, false, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // BUS_LINES is a single unsigned number with no unit.
                    if (temp[0] == "BUS_LINES")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "BUS_LINES", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // WRAPPER pairs cores with W-prefixed numbers, as in "[(C1) W1 (C2) W2]". With
                    // all count checks off, only the core order, the W prefix and the spacing are
                    // checked.
                    if (temp[0] == "WRAPPER")
                    {
                        InputStringParameters.Add(temp[0]);
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "C"; tempvar[1] = CoreNo.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "W"; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(TAMFile.FilePath,temp[1], tempvar, tempvar2, "WRAPPER", false, false, false, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                }
                // Editor progress: stores the line just checked, since checkOne stays OK inside
                // the loop.
                if (EditorCheck)
                {
                    if (checkOne[0] == "OK")
                        TAMFile.ErrorColorLineDef = checkOne[1] + ":" + (countlines+1);
                }
                countlines++;
            }
            // Missing keys found by set difference; repeated keys count once.
            differences = SoCParam.Except(InputStringParameters).ToList();
            missingOptionalParams = differences.Intersect(OptionalParam).ToList();
            missingMandParams = differences.Intersect(MandatoryParam).ToList();
           
            if (missingMandParams.Count > 0 || errorStack.Count > 0)
            {
                checkOne = new string[errorStack.Count + 2];
                checkOne[0] = "FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in TAM description. Check file (.tam). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count > 0)
                {
                    checkOne[1] += "There are Vector-related errors. ";
                    for (int i = 0; i < errorStack.Count; i++)
                    {
                        checkOne[2 + i] = errorStack[i];
                    }
                }
                // The TAM error summary always ends with the line suffix ":0".
                checkOne[1] += ":0";
            }
            else
            {
                if (missingOptionalParams.Count > 0)
                {
                    checkOne[1] = "Warning:";
                    for (int i = 0; i < missingOptionalParams.Count; i++)
                    {
                        // BUS_LINES and WRAPPER map to the same feature name, so it appears twice
                        // when both are missing.
                        if (missingOptionalParams[i] == "BUS_LINES")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Wrapper Impact switch");
                        }
                        if (missingOptionalParams[i] == "WRAPPER")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Wrapper Impact switch");
                        }
                        if (missingOptionalParams.Count - 1 == i)
                            checkOne[1] += missingOptionalParams[i] + " will be disabled. Check Configuration Tab.";
                        else
                            checkOne[1] += (missingOptionalParams[i] + ", ");
                    }
                    checkOne[1] += ":0";
                }
            }
            return checkOne;
        }

        //Init2DFile Checkings
        internal string[] checkInit2DSyntax(FileViewModel Init2DFile)
        {
            // Checks an init2D file. It has one or more Island lines, each checked with
            // checkIslandDefinitionSyntax, and V_ASSIGN maps islands to voltage levels. The first
            // result entry carries the file name: "<name>:OK" or "<name>:FAIL". checkATEF and
            // checkFQ are not reset first.
            int countlines = 0;
            string[] checkOne = new string[] { Path.GetFileNameWithoutExtension(Init2DFile.FilePath) + ":OK", "Proceed:Syntax OK." };
            string[] checktemp = new string[3];
            string[] checktempunits = new string[3];
            List<string> errorStack = new List<string>();
            List<string> InputStringParameters = new List<string>();
            List<string> SoCParam = new List<string> { "Island", "V_LEVEL", "V_ASSIGN",
                "MAX_ATE_F","TDM_FQ","BUS_LINES_No","MAX_TAM_BUS_No","P_ISLAND" };
            List<string> MandatoryParam = new List<string> { "Island", "V_LEVEL", "V_ASSIGN",
                "MAX_ATE_F","TDM_FQ","BUS_LINES_No","MAX_TAM_BUS_No"};
            List<string> OptionalParam = new List<string> { "P_ISLAND" };
            int NoOfIslands = 0;
            int NoOfVoltageLevels = 0;
            int NoOfFrequencyValues = 0;
            List<string> missingMandParams = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingOptionalParams = new List<string>();
            // Island lines may repeat; the key is recorded once so that it counts as present.
            bool gotIslands = false;
            string[] lines = File.ReadAllLines(Init2DFile.FilePath);
            // The island count is the number of lines whose key starts with "Island".
            NoOfIslands = lines.Count(l => l.Split('#')[0].Trim().StartsWith("Island"));
            for (int i = 0; i < lines.Length; i++)
            {
                // Only exactly empty lines and first-column '#' lines are skipped.
                if (lines[i] == "" || lines[i].StartsWith("#"))
                {
                    countlines++;
                    continue;
                }
                string[] temp = lines[i].Split('#')[0].Trim().Split(':');
                if (temp.Length < 2)
                {
                    checktemp[0] = "Fail";
                    checktemp[1] = "Error:Check Parameters. Wrong syntax or some value is missing.:" + (countlines + 1);
                    if (temp[0].Length > 0)
                        errorStack.Add(checktemp[1]);
                }
                else
                {
                    // Matched by prefix, so "Island1", "Island2" and so on are all island lines,
                    // the same way the up-front count found them.
                    if (temp[0].StartsWith("Island"))
                    {
                        if (!gotIslands)
                        {
                            InputStringParameters.Add("Island");
                            gotIslands = true;
                        }
                        // Each Island line is checked on its own. Their number, already counted,
                        // is what V_ASSIGN and P_ISLAND compare with.
                        checktemp = checkIslandDefinitionSyntax(temp[1], "Island", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    if (temp[0] == "V_LEVEL")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "V_LEVEL", 64, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check V_LEVEL unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "V"; tempvar[1] = "0";
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(Init2DFile.FilePath,temp[1], tempvar, tempvar2, "V_LEVEL", false, false, true, countlines);
                        NoOfVoltageLevels = Int32.Parse(checktemp[2]);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // V_ASSIGN must use exactly as many distinct islands as there are Island
                    // lines, and as many distinct levels as V_LEVEL listed, so V_LEVEL has to come
                    // first. The islands may appear in any order.
                    if (temp[0] == "V_ASSIGN")
                    {
                        InputStringParameters.Add(temp[0]);
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "I"; tempvar[1] = NoOfIslands.ToString();
                        tempvar2[0] = "V"; tempvar2[1] = NoOfVoltageLevels.ToString();
                        checktemp = checkSoCFreeSimpleVectorWithValueSyntax(temp[1], tempvar, tempvar2, "V_ASSIGN", true, true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // MAX_ATE_F is checked as in the TAM file: the unit first, then the number,
                    // each kept in checkATEF.
                    if (temp[0] == "MAX_ATE_F")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "MAX_ATE_F", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check MAX_ATE_F unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "MAX_ATE_F", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // TDM_FQ is counted as in the SoC file, and a clean line also rebuilds
                    // checkFQ, which this method does not reset first.
                    if (temp[0] == "TDM_FQ")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "TDM_FQ", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check TDM_FQ unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "F"; tempvar[1] = "0";
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(Init2DFile.FilePath, temp[1], tempvar, tempvar2, "TDM_FQ", false, false, true, countlines);
                        NoOfFrequencyValues = Int32.Parse(checktemp[2]);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // BUS_LINES_No and MAX_TAM_BUS_No are single unsigned numbers without units.
                    if (temp[0] == "BUS_LINES_No")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "BUS_LINES_No", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    if (temp[0] == "MAX_TAM_BUS_No")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "MAX_TAM_BUS_No", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // P_ISLAND needs one entry per Island line, numbered I1, I2, ... in order.
                    if (temp[0] == "P_ISLAND")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "P_ISLAND", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check P_ISLAND unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "I"; tempvar[1] = NoOfIslands.ToString();
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(Init2DFile.FilePath, temp[1], tempvar, tempvar2, "P_ISLAND", true, false, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                }
                // Contains("OK") because the status carries the file name.
                if (EditorCheck)
                {
                    if (checkOne[0].Contains("OK"))
                        Init2DFile.ErrorColorLineDef = checkOne[1] + ":" + (countlines+1);
                }
                countlines++;
            }
            differences = SoCParam.Except(InputStringParameters).ToList();
            missingOptionalParams = differences.Intersect(OptionalParam).ToList();
            missingMandParams = differences.Intersect(MandatoryParam).ToList();
          

            if (missingMandParams.Count > 0 || errorStack.Count() > 0)
            {
                checkOne = new string[errorStack.Count() + 2];
                checkOne[0] = Path.GetFileNameWithoutExtension(Init2DFile.FilePath) + ":FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in SoC description. Check file (.init2D). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count() > 0)
                {
                    checkOne[1] += "There are Vector errors.";
                    for (int i = 0; i < errorStack.Count(); i++)
                    {
                        checkOne[2 + i] = errorStack[i];
                    }
                }
                // The error summary ends with ":0".
                checkOne[1] += ":0";
            }
            else
            {
                if (missingOptionalParams.Count > 0)
                {
                    checkOne[1] = "Warning:";
                    for (int i = 0; i < missingOptionalParams.Count; i++)
                    {
                        // P_ISLAND is the only optional key here, and its missing-key text says it
                        // will be left out of the .soc file.
                        if (missingOptionalParams[i] == "P_ISLAND")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Power limit per island ");
                        }
                        if (missingOptionalParams.Count - 1 == i)
                            checkOne[1] += missingOptionalParams[i] + " will not be included in SoC definition file (.soc).";
                        else
                            checkOne[1] += (missingOptionalParams[i] + ", ");
                    }
                    checkOne[1] += ":0";
                }
            }

            return checkOne;
        }

        //CoreDataFile Checkings
        internal string[] checkCoreDataFileSyntax(FileViewModel CDFFile)
        {
            // Checks a core data file (.cdf). GEOMETRY, FQ, V_LEVEL and TI_TIME are required. The
            // frequency and voltage counts come from FQ and V_LEVEL, so both must come before
            // TI_TIME, SR_TIME, P_CORE and SP_CORE. The first result entry is "<name>:OK" or
            // "<name>:FAIL".
            int countlines = 0;
            string[] checkOne = new string[] { Path.GetFileNameWithoutExtension(CDFFile.FilePath) + ":OK", "Proceed:Syntax OK." };
            string[] checktemp = new string[3];
            string[] checktempunits = new string[3];
            List<string> errorStack = new List<string>();
            List<string> InputStringParameters = new List<string>();

            List<string> SoCParam = new List<string> { "REF_TECH", "GEOMETRY", "FQ", "V_LEVEL", "TI_TIME", "SR_TIME", "P_CORE",
                "SP_CORE", "CORE_WRAPPER_PP", "FACTOR"};
            List<string> MandatoryParam = new List<string> { "GEOMETRY", "FQ","V_LEVEL", "TI_TIME"};
            List<string> OptionalParam = new List<string> {  "REF_TECH", "SR_TIME", "P_CORE",
                "SP_CORE", "CORE_WRAPPER_PP", "FACTOR" };
            int NoOfFrequencyValues = 0;
            int NoOfVoltageLevels = 0;
            List<string> missingMandParams = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingOptionalParams = new List<string>();

            string[] lines = File.ReadAllLines(CDFFile.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0 || (lines[i].StartsWith("#", StringComparison.InvariantCultureIgnoreCase)))
                {
                    countlines++;
                    continue;
                }
                string[] temp = lines[i].Split('#')[0].Trim().Split(':');
                if (temp.Length < 2)
                {
                    checktemp[0] = "Fail";
                    checktemp[1] = "Error:Check Parameters. Wrong syntax or some value is missing.:" + (countlines + 1);
                    if (temp[0].Length > 0)
                        errorStack.Add(checktemp[1]);
                }
                else
                {
                    // Matched by prefix, ignoring case, but recorded as written, so only a key
                    // spelled exactly REF_TECH removes it from the missing list.
                    if (temp[0].StartsWith("REF_TECH",StringComparison.InvariantCultureIgnoreCase))
                    {
                        InputStringParameters.Add(temp[0]);
                        // The value is name/number pairs, and the unit needs code 256, the same as
                        // GEOMETRY's.
                        checktemp = checkIslandDefinitionSyntax(temp[1], "REF_TECH", countlines);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "REF_TECH", 256, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check REF_TECH unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // GEOMETRY must hold exactly four numbers, as in "[0 0 2 3]", followed by a
                    // unit.
                    if (temp[0] == "GEOMETRY")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkVectorOfValuesSyntax(temp[1], "GEOMETRY",4,true, countlines);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "GEOMETRY", 256, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check GEOMETRY unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // FQ lists frequency levels like TDM_FQ, as in "[(F1) 100 (F2) 200]", and its
                    // entry count becomes the frequency count. The voltage count passed with it is
                    // not compared, and it is still zero unless V_LEVEL came earlier.
                    if (temp[0] == "FQ")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "FQ", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check FQ unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "F"; tempvar[1] = "";
                        tempvar2[0] = ""; tempvar2[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        checktemp = checkSoCSimpleVectorWithValueSyntax(CDFFile.FilePath, temp[1], tempvar, tempvar2, "FQ", false, false, true, countlines);
                        NoOfFrequencyValues = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // V_LEVEL gives the voltage count used by TI_TIME, SR_TIME, P_CORE and SP_CORE
                    // below.
                    if (temp[0] == "V_LEVEL")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "V_LEVEL", 64, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check V_LEVEL unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "V"; tempvar[1] = "0";
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(CDFFile.FilePath, temp[1], tempvar, tempvar2, "V_LEVEL", false, false, true, countlines);
                        NoOfVoltageLevels = Int32.Parse(checktemp[2], CultureInfo.InvariantCulture.NumberFormat);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // TI_TIME here has frequency cycling fastest, "(F1,V1) v (F2,V1) v (F1,V2) v
                    // ...", unlike the SoC file, where voltage cycles fastest. Both counts are
                    // checked.
                    if (temp[0] == "TI_TIME")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "TI_TIME", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check TI_TIME unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "F"; tempvar[1] = NoOfFrequencyValues.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = "V"; tempvar2[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        checktemp = checkSoCCDoubleVectorWithValueSyntaxInverted(temp[1], tempvar, tempvar2, "TI_TIME", true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // SR_TIME gives one value per voltage level, as in "[(V1) 2 (V2) 3]", and its
                    // count must match V_LEVEL.
                    if (temp[0] == "SR_TIME")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "SR_TIME", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check SR_TIME unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "V"; tempvar[1] = NoOfVoltageLevels.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(CDFFile.FilePath,temp[1], tempvar, tempvar2, "SR_TIME", true, false, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // P_CORE uses this file's TI_TIME layout, with frequency fastest, and unit
                    // code 1.
                    if (temp[0] == "P_CORE")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "P_CORE", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check P_CORE unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "F"; tempvar[1] = NoOfFrequencyValues.ToString();
                        tempvar2[0] = "V"; tempvar2[1] = NoOfVoltageLevels.ToString();
                        checktemp = checkSoCCDoubleVectorWithValueSyntaxInverted(temp[1], tempvar, tempvar2, "P_CORE", true, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // SP_CORE gives one value per voltage level, like SR_TIME, and its count must
                    // match V_LEVEL.
                    if (temp[0] == "SP_CORE")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "SP_CORE", 1, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check SP_CORE unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        string[] tempvar = new string[2];
                        string[] tempvar2 = new string[2];
                        tempvar[0] = "V"; tempvar[1] = NoOfVoltageLevels.ToString();
                        tempvar2[0] = ""; tempvar2[1] = "0";
                        checktemp = checkSoCSimpleVectorWithValueSyntax(CDFFile.FilePath, temp[1], tempvar, tempvar2, "SP_CORE", true, false, true, countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                    // CORE_WRAPPER_PP is a single unsigned number with no unit.
                    if (temp[0] == "CORE_WRAPPER_PP")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "CORE_WRAPPER_PP", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                    // FACTOR must be eight tokens of tags and numbers.
                    if (temp[0] == "FACTOR")
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkCoreFactorSyntax(temp[1], "FACTOR", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                }

                if (EditorCheck)
                {
                    // The status is "<name>:OK", so the part after ':' is tested.
                    if (checkOne[0].Split(':')[1] == "OK")
                        CDFFile.ErrorColorLineDef = checkOne[1] + ":" + (countlines+1);
                }
                countlines++;
            }
            differences = SoCParam.Except(InputStringParameters).ToList();
            missingOptionalParams = differences.Intersect(OptionalParam).ToList();
            missingMandParams = differences.Intersect(MandatoryParam).ToList();
           

            if (missingMandParams.Count > 0 || errorStack.Count > 0)
            {
                checkOne = new string[errorStack.Count + 2];
                checkOne[0] = Path.GetFileNameWithoutExtension(CDFFile.FilePath) + ":FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in core data file. Check file (.cdf). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count > 0)
                {
                    checkOne[1] += "There are Vector errors.";
                    for (int i = 0; i < errorStack.Count; i++)
                    {
                        checkOne[2 + i] = errorStack[i];
                    }
                }
                // The error summary ends with ":0".
                checkOne[1] += ":0";
            }
            else
            {
                if (missingOptionalParams.Count > 0)
                {
                    checkOne[1] = "Warning:";
                    for (int i = 0; i < missingOptionalParams.Count; i++)
                    {
                        // Missing optional keys are replaced by readable feature names. SR_TIME
                        // and FACTOR have no replacement and are named as they are.
                        if (missingOptionalParams[i] == "REF_TECH")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Unknown core technology. ");
                        }
                        if (missingOptionalParams[i] == "P_CORE")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Power- and themal- related calculations");
                        }
                        if (missingOptionalParams[i] == "SP_CORE")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Power- and themal- related calculations");
                        }
                        if (missingOptionalParams[i] == "CORE_WRAPPER_PP")
                        {
                            missingOptionalParams.RemoveAt(i);
                            missingOptionalParams.Insert(i, "Wrapper - related calculations");
                        }
                        if (missingOptionalParams.Count - 1 == i)
                            checkOne[1] += missingOptionalParams[i] + " will be disabled in the new SoC.";
                        else
                            checkOne[1] += (missingOptionalParams[i] + ", ");
                    }
                    checkOne[1] += ":0";
                }
            }

            return checkOne;
        }

        //ConfigurationFile Checkings
        internal string[] checkConfigSyntax(FileViewModel configFile)
        {
            // Checks a configuration file (.c2d) of "key=value" lines. Every key in ConfigParam is
            // mandatory. RegisterOutput and PowerConstraint are checked when present but never
            // reported missing. Errors are kept as "key:Error:text:line" and reshaped at the end
            // into "Error:key-text:line". Warnings, reported only when there are no errors, become
            // "Warning:key:text".
            int countlines = 0;
            string[] checkOne = new string[] { Path.GetFileNameWithoutExtension(configFile.FilePath) + ":OK", "Proceed:Syntax OK."};
            List<string> errorStack = new List<string>();
            string[] checktemp = new string[3];
            List<string> InputStringParameters = new List<string>();
            // mandatoryConfigParam holds the same keys, so any of them that is missing fails the
            // file.
            List<string> ConfigParam = new List<string> {"soc","tam","Method",
                "GRDImpl","SAImpl","ChangedTasks","NoReruns","Step","InitTemp","SAMidResults","Binheight","RPImpl","PtraceEnable","PtracePeriod",
            "UseIntervals","EnableStateRetention","WrapperImpact","ThermalEnable","PowerEnable","InitFreq","hotspotParam","SchedulerPath",
            "HotSpotPath","Units" };

            List<string> mandatoryConfigParam = new List<string> { "soc", "tam", "Method",
                "GRDImpl", "SAImpl", "ChangedTasks","NoReruns","Step","InitTemp","SAMidResults","Binheight","RPImpl", "PtraceEnable", "PtracePeriod",
            "UseIntervals","EnableStateRetention","WrapperImpact","ThermalEnable","PowerEnable","InitFreq", "hotspotParam", "SchedulerPath", "HotSpotPath",
            "Units" };

            List<string> warningStack = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingMandParams = new List<string>();

            string[] lines = File.ReadAllLines(configFile.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0 || (lines[i].StartsWith("#", StringComparison.InvariantCultureIgnoreCase)))
                {
                    countlines++;
                    continue;
                }
                // Split at '=' only, so a value may hold ':', as PtracePeriod's "200:us" and
                // hotspotParam's six fields do.
                string[] temp = lines[i].Split('#')[0].Trim().Split('=');
                if (temp.Length < 2)
                {
                    // The key slot "Check Parameters" keeps the four-part layout that the end of
                    // the method reshapes.
                    errorStack.Add("Check Parameters:Error:Wrong syntax or some value is missing.:" + (countlines + 1));
                }
                else
                {
                    /// <summary>
                    /// soc = SoC Definition File (Mandatory parameter)
                    /// </summary>
                    if (temp[0] == "soc")
                    {
                        InputStringParameters.Add(temp[0]);
                        // Each value is trimmed, cut at '#', and trimmed again; the same
                        // expression repeats throughout.
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("soc:Error:No SoC definition file.:" + (countlines + 1));
                        // The extension comparison is case-sensitive, so "x.SOC" fails.
                        if (Path.GetExtension(temp[1].Trim().Split('#')[0].Trim()) != ".soc")
                            errorStack.Add("soc:Error:No SoC definition file. Check Extension.:" + (countlines + 1));
                        // File.Exists resolves a relative path against the process's working
                        // directory, not the config file's folder.
                        if (!File.Exists(temp[1].Trim().Split('#')[0].Trim()))
                            errorStack.Add("soc:Error:SoC definition file cannot be found.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// tam = TAM Definition File (Mandatory parameter)
                    /// </summary>
                    if (temp[0] == "tam")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("tam:Error:No TAM definition file.:" + (countlines + 1));
                        if (Path.GetExtension(temp[1].Trim().Split('#')[0].Trim()) != ".tam")
                            errorStack.Add("tam:Error:No TAM definition file. Check Extension.:" + (countlines + 1));
                        if (!File.Exists(temp[1].Trim().Split('#')[0].Trim()))
                            errorStack.Add("tam:Error:TAM definition file cannot be found.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// Method = GRD / SA
                    /// </summary>
                    if (temp[0] == "Method")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("Method:Error:No value.:" + (countlines + 1));
                        // Values are compared exactly and case-sensitively, so "grd" fails.
                        if (temp[1].Trim().Split('#')[0].Trim() != "GRD" && temp[1].Trim().Split('#')[0].Trim() != "SA")
                            errorStack.Add("Method:Error:Accepted values are GRD / SA.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// GRDImpl = Normal / Enhanced
                    /// </summary>
                    if (temp[0] == "GRDImpl")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("GRDImpl:Error:No value.:" + (countlines + 1));
                        // Only "Normal" or "Enhanced", with exact case, is accepted.
                        if (temp[1].Trim().Split('#')[0].Trim() != "Normal" && temp[1].Trim().Split('#')[0].Trim() != "Enhanced")
                            errorStack.Add("GRDImpl:Error:Accepted values are Normal / Enhanced.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// SAImpl = Normal / Enhanced / Fast
                    /// </summary>
                    if (temp[0] == "SAImpl")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("SAImpl:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "Normal" && temp[1].Trim().Split('#')[0].Trim() != "Fast" && temp[1].Trim().Split('#')[0].Trim() != "Enhanced")
                            errorStack.Add("SAImpl:Error:Accepted values are Normal / Fast / Enhanced.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// ChangedTasks (3: default vallue for SA)
                    /// </summary>
                    if (temp[0] == "ChangedTasks")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("ChangedTasks:Error:No value.:" + (countlines + 1));
                        int val;
                        // int.TryParse here uses the current culture. A non-integer adds an error;
                        // an integer other than 3 adds only a warning.
                        if (!int.TryParse(temp[1].Trim().Split('#')[0].Trim(), out val))
                            errorStack.Add("ChangedTasks:Error:Accepted values are integers.:" + (countlines + 1));
                        else
                        {
                            if ((val != 3))
                                warningStack.Add("ChangedTasks:Warning:A value of 3 is proposed (SA):" + (countlines + 1));
                        }
                    }

                    /// <summary>
                    /// NoReruns (1: default value for SA)
                    /// </summary>
                    if (temp[0] == "NoReruns")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("NoReruns:Error:No value.:" + (countlines + 1));
                        int val;
                        if (!int.TryParse(temp[1].Trim().Split('#')[0].Trim(), out val))
                            errorStack.Add("NoReruns:Error:Accepted values are integers.:" + (countlines + 1));
                        else
                        {
                            // Any integer of 1 or less passes silently, including zero and
                            // negative numbers.
                            if (val > 1)
                                warningStack.Add("NoReruns:Warning:A value greater than 1 may increase considerably the runtime of SA.:" + (countlines + 1));
                        }
                    }

                    /// <summary>
                    /// Step (0.999) (float)
                    /// </summary>
                    if (temp[0] == "Step")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("Step:Error:No value.:" + (countlines + 1));
                        double val;
                        // Parsed in the invariant culture with thousands separators allowed. The
                        // comparison with 0.999 is exact, so "0.9990" parses to the same double
                        // and passes, while "0.9989" warns.
                        if (!Double.TryParse(temp[1].Trim().Split('#')[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                            errorStack.Add("Step:Error:Accepted values are of float type.:" + (countlines + 1));
                        else
                        {
                            if (val != 0.999)
                                warningStack.Add("Step:Warning:A value of 0.999 is proposed (SA).:" + (countlines + 1));
                        }
                    }

                    /// <summary>
                    /// InitTemp (400) (int)
                    /// </summary>
                    if (temp[0] == "InitTemp")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("InitTemp:Error:No value.:" + (countlines + 1));
                        int val;
                        if (!int.TryParse(temp[1].Trim().Split('#')[0].Trim(), out val))
                            errorStack.Add("InitTemp:Error:Accepted values are integers.:" + (countlines + 1));
                        else
                        {
                            if (val != 400)
                                warningStack.Add("InitTemp:Warning:A value of 400 is proposed (SA).:" + (countlines + 1));
                        }
                    }

                    /// <summary>
                    /// SAMidResults ( true / false)
                    /// </summary>
                    if (temp[0] == "SAMidResults")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("SAMidResults:Error:No value.:" + (countlines + 1));
                        // Only lower-case "true" or "false" is accepted; "True" fails.
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("SAMidResults:Error:Accepted values are true / false.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// Binary tree height (RPImpl=Bin) limit
                    /// </summary>
                    if (temp[0] == "Binheight")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("Binheight:Error:No value.:" + (countlines + 1));
                        int val;
                        if (!int.TryParse(temp[1].Trim().Split('#')[0].Trim(), out val))
                            errorStack.Add("Binheight:Error:Accepted values are integers.:" + (countlines + 1));
                        else
                        {
                            // Warns for values below 5000000; larger values pass silently.
                            if (val < 5000000)
                                warningStack.Add("Binheight:Warning:A value greater than 5000000 is proposed (RP).:" + (countlines + 1));
                        }
                    }

                    /// <summary>
                    /// RPImpl=BottomLeftRule / BestAreaFit
                    /// </summary>
                    if (temp[0] == "RPImpl")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("RPImpl:Error:No value.:" + (countlines + 1));
                        // Accepts exactly "BottomLeftRule" or "BestAreaFit".
                        if (temp[1].Trim().Split('#')[0].Trim() != "BottomLeftRule" && temp[1].Trim().Split('#')[0].Trim() != "BestAreaFit")
                            errorStack.Add("RPImpl:Error:Accepted values are BottomLeftRule / BestAreaFit.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// PtraceEnable (true / false)
                    /// </summary>
                    if (temp[0] == "PtraceEnable")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("PtraceEnable:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("PtraceEnable:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// PtracePeriod
                    /// </summary>
                    if (temp[0] == "PtracePeriod")
                    {
                        InputStringParameters.Add(temp[0]);
                        // PtracePeriod is written "number:unit", as in "200:us". The unit part
                        // must pass checkUnitsSyntax with code 4, and its message is stored behind
                        // "PtracePeriod:" so that it keeps the key. A value without ':' adds the
                        // "No units" error, whose own text contains "200:us".
                        if (temp[1].Split(':').Length > 1)
                        {
                            checktemp = checkUnitsSyntax(temp[1].Split(':')[1].Trim().Split('#')[0].Trim(), "PtracePeriod", 4, countlines);
                            if (checktemp[0] == "Fail")
                                errorStack.Add("PtracePeriod:" + checktemp[1]);
                        }
                        else
                            errorStack.Add("PtracePeriod:Error:No units. For example 200:us:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() == "")
                            errorStack.Add("PtracePeriod:Error:No value.:" + (countlines + 1));
                        float val;
                        // Only the part before ':' is parsed, as a float in the invariant culture.
                        if (!float.TryParse(temp[1].Trim().Split(':')[0].Trim().Split('#')[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                            errorStack.Add("PtracePeriod:Error:Accepted values are of float type.:" + (countlines + 1));
                        
                    }
                    /// <summary>
                    /// UseIntervals (true / false) 
                    /// </summary>
                    if (temp[0] == "UseIntervals")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("UseIntervals:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("UseIntervals:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// EnableStateRetention (true / false) 
                    /// </summary>
                    if (temp[0] == "EnableStateRetention")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("EnableStateRetention:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("EnableStateRetention:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// WrapperImpact (true / false)
                    /// </summary>
                    if (temp[0] == "WrapperImpact")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("WrapperImpact:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("WrapperImpact:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// ThermalEnable (false / true)
                    /// </summary>
                    if (temp[0] == "ThermalEnable")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("ThermalEnable:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("ThermalEnable:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// RegisterOutput (flase / true)
                    /// </summary>
                    if (temp[0] == "RegisterOutput")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("RegisterOutput:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("RegisterOutput:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// PowerEnable (false / true)
                    /// </summary>
                    if (temp[0] == "PowerEnable")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("PowerEnable:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split('#')[0].Trim() != "true" && temp[1].Trim().Split('#')[0].Trim() != "false")
                            errorStack.Add("PowerEnable:Error:Accepted values are true / false.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// PowerConstraint
                    /// </summary>
                    if (temp[0] == "PowerConstraint")
                    {
                        InputStringParameters.Add(temp[0]);
                        // PowerConstraint is either "PerIslandFromFile" or "TotalSoC
                        // <number>:<unit>". When ':' is present, the unit part must pass code 1.
                        if (temp[1].Split(':').Length > 1)
                        {
                            checktemp = checkUnitsSyntax(temp[1].Split(':')[1].Trim().Split('#')[0].Trim(), "PowerConstraint", 1, countlines);
                            if (checktemp[0] == "Fail")
                                errorStack.Add("PowerConstraint:" + checktemp[1]);
                        }
                        // The first space-separated word chooses the mode.
                        if (temp[1].Trim().Split(' ')[0].Split('#')[0].Trim().Length == 0)
                            errorStack.Add("PowerConstraint:Error:No value.:" + (countlines + 1));
                        if (temp[1].Trim().Split(' ')[0].Split('#')[0].Trim() != "TotalSoC" && temp[1].Trim().Split(' ')[0].Split('#')[0].Trim() != "PerIslandFromFile")
                            errorStack.Add("PowerConstraint:Error:Accepted values are TotalSoC value / PerIslandFromFile.:" + (countlines + 1));
                        else
                        {
                            // PerIslandFromFile needs nothing more; TotalSoC needs a second word.
                            if (temp[1].Trim().Split(' ')[0].Split('#')[0].Trim() == "TotalSoC")
                            {
                                if (temp[1].Trim().Split(' ').Length < 2)
                                    errorStack.Add("PowerConstraint:Error:No value for power constraint.:" + (countlines + 1));
                                else
                                {
                                    double val;
                                    // The second word, before any ':', must parse as a double in
                                    // the invariant culture.
                                    if (!Double.TryParse(temp[1].Trim().Split(' ')[1].Split(':')[0].Split('#')[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                        errorStack.Add("PowerConstraint:Error:Accepted values are of float type.:" + (countlines + 1));
                                }
                            }
                        }
                    }
                    /// <summary>
                    /// InitFreq (min / max)
                    /// </summary>
                    if (temp[0] == "InitFreq")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("InitFreq:Error:No value.:" + (countlines + 1));
                        // Only lower-case "min" or "max" is accepted.
                        if (temp[1].Trim().Split('#')[0].Trim() != "min" && temp[1].Trim().Split('#')[0].Trim() != "max")
                            errorStack.Add("InitFreq:Error:Accepted values are min / max.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// hotspotParam
                    /// </summary>
                    if (temp[0] == "hotspotParam")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("hotspotParam:Error:No value.:" + (countlines + 1));
                        else
                        {
                            // Six colon-separated fields, as in "WIN:true:false:318.15:1:true":
                            // WIN or WSL, two true/false flags, a temperature in [228, 450], a run
                            // count of 1 or 2, and a true/false model switch. Each field adds its
                            // own error, so one line can add several.
                            if (temp[1].Trim().Split('#')[0].Trim().Split(':').Length != 6)
                                errorStack.Add("hotspotParam:Error:Wrong number of parameters. They should be 5 parameters separated by colon (1. WIN / WSL to run hotspot, 2. true / false for using hotspot, 3. true / false for using hotfloorplan, 4. Initial Temperature of SoC, 5. Number of times to execute hotspot, 1 or 2, 6. true / false for using Grid / Block model). :" + (countlines + 1));
                            else
                            {
                                if (temp[1].Trim().Split('#')[0].Trim().Split(':')[0] != "WIN" && temp[1].Trim().Split('#')[0].Trim().Split(':')[0] != "WSL")
                                    errorStack.Add("hotspotParam:Error:Accepted values are WIN / WSL.:" + (countlines + 1));
                                if (temp[1].Trim().Split('#')[0].Trim().Split(':')[1] != "true" && temp[1].Trim().Split('#')[0].Trim().Split(':')[1] != "false")
                                    errorStack.Add("hotspotParam:Error:Accepted values are true / false (hotspot, 2nd parameter). :" + (countlines + 1));
                                if (temp[1].Trim().Split('#')[0].Trim().Split(':')[2] != "true" && temp[1].Trim().Split('#')[0].Trim().Split(':')[2] != "false")
                                    errorStack.Add("hotspotParam:Error:Accepted values are true / false (hotfloorplan, 3rd parameter). :" + (countlines + 1));
                                int val;
                                float valFloat;
                                // Parsed in the invariant culture; the fourth field must lie in
                                // [228, 450], ends included.
                                if (!Single.TryParse(temp[1].Trim().Split('#')[0].Trim().Split(':')[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out valFloat))
                                    errorStack.Add("hotspotParam:Error:Accepted values are floats (Kelvin Temperature).:" + (countlines + 1));
                                else
                                {
                                    if ((valFloat < 228) || (valFloat > 450))
                                        errorStack.Add("hotspotParam:Error:Value should be in the range [228..450](HotSpot) .:" + (countlines + 1));

                                }
                                if (!int.TryParse(temp[1].Trim().Split('#')[0].Trim().Split(':')[4], out val))
                                    errorStack.Add("hotspotParam:Error:Accepted values are integers.:" + (countlines + 1));
                                else
                                {
                                    // The fifth field accepts only 1 or 2.
                                    if ((val > 2) || (val <= 0))
                                        errorStack.Add("hotspotParam:Error:Value should be 1 or 2 (HotSpot).:" + (countlines + 1));
                                }
                                // The sixth field is lower-case true or false only.
                                if (temp[1].Trim().Split('#')[0].Trim().Split(':')[5] != "true" && temp[1].Trim().Split('#')[0].Trim().Split(':')[5] != "false")
                                    errorStack.Add("hotspotParam:Error:Accepted values are true (Grid model) / false (Block model) (hotspot, 6th parameter). :" + (countlines + 1));
                            }
                        }
                    }

                    /// <summary>
                    /// SchedulerPath
                    /// </summary>
                    if (temp[0] == "SchedulerPath")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("SchedulerPath:Error:No TDM Scheduler.:" + (countlines + 1));
                        // The file name must be exactly "2DTDMConsole.exe", with that case, and
                        // the file must exist.
                        if (Path.GetFileName(temp[1].Trim().Split('#')[0].Trim()) != "2DTDMConsole.exe")
                            errorStack.Add("SchedulerPath:Error:No TDM Scheduler.:" + (countlines + 1));
                        if (!File.Exists(temp[1].Trim().Split('#')[0].Trim()))
                            errorStack.Add("SchedulerPath:Error:TDM Scheduler cannot be found in this path.:" + (countlines + 1));
                    }
                    /// <summary>
                    /// HotSpotPath
                    /// </summary>
                    if (temp[0] == "HotSpotPath")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("HotSpotPath:Error:No path is given.:" + (countlines + 1));
                        // The path names a folder, which must contain both hotspot.exe and
                        // hotfloorplan.exe.
                        string temppath = Path.Combine(temp[1].Trim().Split('#')[0].Trim(), "hotspot.exe");
                        if(!File.Exists(temppath))
                            errorStack.Add("HotSpotPath:Error:No hotspot executable.:" + (countlines + 1));
                        string temppath2 = Path.Combine(temp[1].Trim().Split('#')[0].Trim(), "hotfloorplan.exe");
                        if (!File.Exists(temppath2))
                            errorStack.Add("HotSpotPath:Error:No hotfloorplan executable.:" + (countlines + 1));
                    }

                    /// <summary>
                    /// Units = nm,um,V,MHz,uW,um^2
                    /// </summary>
                    if (temp[0] == "Units")
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp[1].Trim().Split('#')[0].Trim().Length == 0)
                            errorStack.Add("Units:Error:No units are given.:" + (countlines + 1));
                        else
                        {
                            // Comma-separated abbreviations, as in "nm,um,V,MHz,us,uW,um^2". Each
                            // is looked up as written, so spaces after the commas become part of
                            // the name looked up.
                            string[] files = temp[1].Trim().Split('#')[0].Trim().Split(',');
                            if (files != null && files.Length > 0)
                            {
                                for (int j = 0; j < files.Length; j++)
                                {
                                    // A null entry from the lookup adds one error per bad unit,
                                    // all with the same text.
                                    MetricUnit parsedUnit = mu.unitsByAbrev[files[j]];
                                    if (parsedUnit==null)
                                        errorStack.Add("Units:Error:See example of accepted value->Units=nm,um,V,MHz,us,uW,um^2:" + (countlines + 1));
                                }
                            }
                        }
                    }

                }
                if (EditorCheck)
                {
                    // checkOne is "<name>:OK" throughout the loop.
                    if (checkOne[0].Split(':')[1] == "OK")
                        configFile.ErrorColorLineDef = checkOne[1] + ":" + (countlines+1);
                }
                countlines++;
            }
            // Missing keys are found as in the other checks; this one has no optional group.
            differences = ConfigParam.Except(InputStringParameters).ToList();
            missingMandParams = differences.Intersect(mandatoryConfigParam).ToList();

            if (missingMandParams.Count > 0 || errorStack.Count > 0)
            {
                checkOne = new string[errorStack.Count + 2];
                checkOne[0] = Path.GetFileNameWithoutExtension(configFile.FilePath) + ":FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in config file. Check file (.c2d). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count > 0)
                {
                    checkOne[1] += "There are errors related to parameters. Check Configuration Tab.";
                    for (int i = 0; i < errorStack.Count; i++)
                    {
                        // Reshapes "key:Error:text:line" into "Error:key-text:line", so
                        // "Method:Error:Accepted values are GRD / SA.:7" becomes
                        // "Error:Method-Accepted values are GRD / SA.:7". PtracePeriod and
                        // PowerConstraint messages can carry an extra ':': "PtracePeriod:Error:No
                        // units. For example 200:us:5" becomes "Error:PtracePeriod-No units. For
                        // example 200-us:5".
                        if ((errorStack[i].Split(':')[0] == "PtracePeriod") && errorStack[i].Split(':').Length > 4 || ((errorStack[i].Split(':')[0] == "PowerConstraint") && errorStack[i].Split(':').Length > 4))
                            checkOne[2 + i] = errorStack[i].Split(':')[1] + ":" + errorStack[i].Split(':')[0] + "-" + errorStack[i].Split(':')[2] + "-" + errorStack[i].Split(':')[3] + ":" + errorStack[i].Split(':')[4];
                        else
                            checkOne[2 + i] = errorStack[i].Split(':')[1] + ":" + errorStack[i].Split(':')[0] + "-" + errorStack[i].Split(':')[2] + ":" + errorStack[i].Split(':')[3];
                    }
                }
                checkOne[1] += ":0";
                
            }
            else
            {
                if (warningStack.Count > 0)
                {
                    // Warnings replace the result: a "<name>:Warnings" status, a summary, and one
                    // entry per warning.
                    checkOne = new string[warningStack.Count + 2];
                    checkOne[0] = Path.GetFileNameWithoutExtension(configFile.FilePath) + ":Warnings";
                    checkOne[1] = "Warning:";

                    checkOne[1] += "There are warnings related to parameters.";
                    for (int i = 0; i < warningStack.Count; i++)
                    {
                        // "InitTemp:Warning:A value of 400 is proposed (SA).:9" becomes
                        // "Warning:InitTemp:A value of 400 is proposed (SA)."; the line number is
                        // dropped.
                        checkOne[2 + i] = warningStack[i].Split(':')[1] + ":" + warningStack[i].Split(':')[0] + ":" + warningStack[i].Split(':')[2];
                    }


                    checkOne[1] += ":0";
                    
                }
            }
            return checkOne;
        }

        //Ptotal2DFile Checkings
        internal string[] checkPtotalSyntaxSimple(FileViewModel file)
        {
            // Checks a .ptotal2D file. Every data line must be whitespace-separated numbers that
            // each have a fractional part, as in "1.50 0.20"; a bare "2" fails. The scan stops at
            // the first bad line, and a file with no data lines fails as empty.
            int countlines = 0;
            bool emptyValues = true;
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            // Each value must be followed by whitespace, which the space appended below supplies
            // for the last one.
            string s = "^(?<values>\\d+\\.\\d+\\s+)*$";
            string[] lines = File.ReadAllLines(file.FilePath);
            foreach (string line in lines)
            {
                if (line == "" || line.StartsWith("#"))
                {
                    countlines++;
                    continue;
                }
                else
                {
                    emptyValues = false;
                    // Appending a space lets the last value meet the \s+ after it. An indented
                    // comment line becomes " " and passes as a line of zero values.
                    string input = line.Trim().Split('#')[0].Trim() + " ";
                    MatchCollection mm = Regex.Matches(input, s);
                    if (mm.Count != 1)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in .ptotal2D file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                        break;
                    }
                    if (EditorCheck)
                    {
                        if (errorCheck[0] == "OK")
                            file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                    }
                    countlines++;
                }
            }
            // Checked last, so an empty file fails even if no line failed.
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }
            return errorCheck;
        }

        //PtraceFile Checkings
        internal string[] checkPtraceSyntaxSimple(FileViewModel file)
        {
            // Checks a .ptrace file. A header line of core tags such as "C1 C2 C3" fixes the
            // column count, and every data line must hold that many numbers. The tag class [C|_]
            // admits C, '|' or '_' before the digits. A data line before any header meets a count
            // of zero and fails, and repeated header lines add to the count.
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            bool exitCore = false;
            bool emptyValues = true;
            string[] lines = File.ReadAllLines(file.FilePath);
            int NoOfCores = 0;
            int temp = 0;
            int countlines = 0;
            // The leading \s* lets tags follow one another with or without spaces; "C1C2" counts
            // as two.
            string s1 = "^(?<Cores>\\s*[C|_]{1}\\d+\\s*)*$";
            string pattern1 = @"(?<Cores>[C|_]{1}\d+)*";
            string s2 = "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string pattern2 = @"(?<values>\d+(\.\d+)?)*";
            Regex r1 = new Regex(s1);
            Regex myreg1 = new Regex(pattern1);
            Regex r2 = new Regex(s2);
            Regex myreg2 = new Regex(pattern2);
            foreach (string line in lines)
            {
                if (!exitCore)
                {
                    if (line == "" || line.StartsWith("#"))
                    {
                        countlines++;
                        continue;
                    }
                    else
                    {
                        // A line whose text starts with C after trimming is a header; anything
                        // else is data.
                        if (line.Split('#')[0].Trim().StartsWith("C"))
                        {
                            string input1 = line.Split('#')[0].Trim();
                            int[] gnums1 = myreg1.GetGroupNumbers();
                            MatchCollection mm1 = Regex.Matches(input1, s1);
                            if (mm1.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input1, s1))
                                {
                                    if (match.Success)
                                    {
                                        // pattern1 can match empty text, so the Value test below
                                        // skips empty matches and only real tags are counted.
                                        foreach (Match match1 in Regex.Matches(input1, pattern1))
                                        {
                                            foreach (var gnum in gnums1)
                                            {
                                                string gname = myreg1.GroupNameFromNumber(gnum);
                                                if (gname.Equals("Cores") && match1.Groups[gnum].Value != "")
                                                {
                                                    // The header pattern already limits tags to C, '|'
                                                    // or '_', so this test fails only for a tag starting
                                                    // with '|'.
                                                    if (!match1.Groups[gnum].Value.StartsWith("C") && !match1.Groups[gnum].Value.StartsWith("_"))
                                                    {
                                                        exitCore = true;
                                                        errorCheck[0] = "Fail";
                                                        errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                                        break;
                                                    }
                                                    NoOfCores++;
                                                }
                                            }
                                            if (errorCheck[0] != "OK")
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        exitCore = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exitCore = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                            }
                        }

                        else
                        {
                            // Only data lines make the file non-empty; a header alone still fails
                            // as empty.
                            emptyValues = false;

                            // The appended space lets the last value meet the \s+ of the pattern.
                            string input2 = line.Trim().Split('#')[0].Trim() + " ";
                            int[] gnums2 = myreg2.GetGroupNumbers();
                            MatchCollection mm2 = Regex.Matches(input2, s2);
                            if (mm2.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input2, s2))
                                {
                                    if (match.Success)
                                    {
                                        foreach (Match match2 in Regex.Matches(input2, pattern2))
                                        {
                                            foreach (var gnum in gnums2)
                                            {
                                                string gname = myreg2.GroupNameFromNumber(gnum);
                                                if (gname.Equals("values") && match2.Groups[gnum].Value != "")
                                                    temp++;
                                            }
                                        }
                                        // Each data line must hold exactly one number per counted
                                        // tag, three for "C1 C2 C3".
                                        if (NoOfCores != temp)
                                        {
                                            exitCore = true;
                                            errorCheck[0] = "Fail";
                                            errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                            break;
                                        }
                                        temp = 0;
                                    }
                                    else
                                    {
                                        exitCore = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exitCore = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .ptrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                            }
                        }
                        if (EditorCheck)
                        {
                            if (errorCheck[0] == "OK")
                                file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                        }
                        countlines++;
                    }
                }
            }

            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }

            return errorCheck;
        }
        /// <summary>
        /// Checks a .cptrace core power trace and records, as it goes, the time scale and the
        /// per-column non-zero counts that handlecptrace compares with TI_TIME. The header reads
        /// like "timescale:10:us, NoF:2, NoV:3": three comma parts, the first split at ':' into
        /// "timescale", an integer and a unit that must pass code 4; the other two are
        /// "&lt;label&gt;:&lt;integer&gt;" giving the frequency and voltage counts. Each data line
        /// must then hold NoF × NoV numbers.
        /// </summary>
        internal string[] checkCPtraceSyntaxEditor(FileViewModel file)
        {
            string[] lines = File.ReadAllLines(file.FilePath);
            
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            int timesscale = 0;
            string timescaleunit = "";
            // Default time scale, recorded when no header was read.
            TimeScale ts = new TimeScale();
            int NoOfFrequency = 0;
            int NoOfVoltage = 0;
            int temp = 0;
            int NoOfValues = 0;
            bool exitcptrace = false;
            bool gotparams = false;
            bool emptyValues = true;
            List<int> cpNonZeroCounter = new List<int>();
            int countlines = 0;
            List<int> cpNonZeroCountList = new List<int>();
            List<string> fileValues = new List<string>();
            string s1 = @"^(?<Timescale>\s*(timescale:)\s*\d+)$";
            string pattern1 = @"(?<Timescale>\s*(timescale:)\s*\d+)";
            string s2 = "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string pattern2 = @"(?<values>\d+(\.\d+)?)*";
            Regex r1 = new Regex(s1);
            Regex myreg1 = new Regex(pattern1);
            Regex r2 = new Regex(s2);
            Regex myreg2 = new Regex(pattern2);
            foreach (string line in lines)
            {
                if (!exitcptrace)
                {
                    if (line == "" || line.StartsWith("#"))
                    {
                        countlines++;
                        continue;
                    }
                    else
                    {
                        // The header is recognised by its "timescale" prefix after trimming. It
                        // may appear on any line, but data lines read before it are checked
                        // against a count of zero and fail.
                        if (line.Split('#')[0].Trim().StartsWith("timescale"))
                        {
                            // Unlike the .cttrace check, the header alone makes the file
                            // non-empty.
                            emptyValues = false;
                            string[] temp1 = line.Split('#')[0].Trim().Split(',');
                            // Exactly three comma parts, or the file fails at this line.
                            if (temp1.Length == 3)
                            {
                                if (temp1[0].Trim().Split(':').Length == 3)
                                {
                                    // The unit is the third ':' part of the first comma part.
                                    string[] checks = checkUnitsSyntax(temp1[0].Trim().Split(':')[2], "Timescale", 4, countlines);
                                    if (checks[0] == "Fail")
                                    {
                                        exitcptrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check header and units in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                        break;
                                    }
                                    // Stored as written after the split, and later used by
                                    // handlecptrace as a lookup key for the unit's c factor.
                                    timescaleunit = temp1[0].Trim().Split(':')[2];
                                    // Rebuilt as "timescale:<n>", with the spaces around each part
                                    // trimmed, for the pattern below.
                                    string input1 = temp1[0].Trim().Split(':')[0].Trim() + ":" + temp1[0].Trim().Split(':')[1].Trim();
                                    int[] gnums1 = myreg1.GetGroupNumbers();
                                    MatchCollection mm1 = Regex.Matches(input1, s1);
                                    if (mm1.Count == 1)
                                    {
                                        foreach (Match match in Regex.Matches(input1, s1))
                                        {
                                            if (match.Success)
                                            {
                                                foreach (Match match1 in Regex.Matches(input1, pattern1))
                                                {
                                                    foreach (var gnum in gnums1)
                                                    {
                                                        string gname = myreg1.GroupNameFromNumber(gnum);
                                                        if (gname.Equals("Timescale") && match1.Groups[gnum].Value != "")
                                                        {
                                                            if (!match1.Groups[gnum].Value.StartsWith("timescale"))
                                                            {
                                                                exitcptrace = true;
                                                                errorCheck[0] = "Fail";
                                                                errorCheck[1] = "Error:Check header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                                                break;
                                                            }
                                                            // The integer after ':' becomes the period, and ts
                                                            // pairs it with the unit read above.
                                                            timesscale = Int32.Parse(match1.Groups[gnum].Value.Split(':')[1].Trim(), CultureInfo.InvariantCulture.NumberFormat);
                                                            ts = new TimeScale(timesscale, timescaleunit);
                                                            gotparams = true;
                                                        }
                                                    }
                                                    // Leaves the match loop once the message no longer
                                                    // starts with "Proceed".
                                                    if (errorCheck[1].Split(':')[0] != "Proceed")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                exitcptrace = true;
                                                errorCheck[0] = "Fail";
                                                errorCheck[1] = "Fail:Check header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        exitcptrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcptrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                    break;
                                }
                                // The second comma part is "<label>:<integer>" and gives the
                                // frequency count; the label itself is not checked.
                                if (temp1[1].Trim().Split(':').Length == 2)
                                {
                                    if (!Int32.TryParse(temp1[1].Trim().Split(':')[1].Trim(), out NoOfFrequency))
                                    {
                                        exitcptrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check parameter NoF of header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcptrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check parameter NoF of header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                    break;
                                }
                                // The third comma part gives the voltage count in the same way.
                                if (temp1[2].Trim().Split(':').Length == 2)
                                {
                                    if (!Int32.TryParse(temp1[2].Trim().Split(':')[1].Trim(), out NoOfVoltage))
                                    {
                                        exitcptrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check parameter NoV of header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcptrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check parameter NoV of header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                    break;
                                }
                            }
                            else
                            {
                                exitcptrace = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check header in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                break;
                            }
                        }
                        else
                        {
                            emptyValues = false;
                            // The appended space lets the last value meet the \s+ of the pattern.
                            string input2 = line.Trim().Split('#')[0].Trim() + " ";
                            int[] gnums2 = myreg2.GetGroupNumbers();
                            MatchCollection mm2 = Regex.Matches(input2, "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$");
                            if (mm2.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input2, "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$"))
                                {
                                    if (match.Success)
                                    {
                                        foreach (Match match2 in Regex.Matches(input2, "(?<values>\\d+(\\.\\d+)?)*"))
                                        {
                                            foreach (var gnum in gnums2)
                                            {
                                                string gname = myreg2.GroupNameFromNumber(gnum);
                                                if (gname.Equals("values") && match2.Groups[gnum].Value != "")
                                                {
                                                    fileValues.Add(match2.Groups[gnum].Value);
                                                    temp++;
                                                }
                                            }
                                        }
                                        NoOfValues++;
                                        cpNonZeroCounter.Add(temp);
                                        // With NoF 2 and NoV 3, each data line needs 6 numbers;
                                        // the first line with another count ends the check.
                                        if (NoOfFrequency*NoOfVoltage != temp)
                                        {
                                            exitcptrace = true;
                                            errorCheck[0] = "Fail";
                                            errorCheck[1] = "Error:Check syntax in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                            break;
                                        }
                                        temp = 0;
                                    }
                                    else
                                    {
                                        exitcptrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .cptrace file (Line " + (countlines + 1) + ").;" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exitcptrace = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .cptrace file (Line " + (countlines + 1) + ").:" + (countlines + 1);
                                break;
                            }
                        }
                        // Counting runs only after a header and while no error has occurred. The
                        // first data row creates one 0/1 entry per column, and each later row adds
                        // 1 where its value is non-zero. Rows "0 5", "3 0" and "1 1" give [2, 2].
                        if (gotparams && !exitcptrace)
                        {
                            if (cpNonZeroCountList.Count == 0)
                            {
                                if (fileValues.Count > 0)
                                {
                                    foreach (var value in fileValues)
                                    {
                                        if (float.Parse(value, CultureInfo.InvariantCulture.NumberFormat) == 0)
                                            cpNonZeroCountList.Add(0);
                                        else
                                            cpNonZeroCountList.Add(1);
                                    }
                                }
                            }
                            else
                            {
                                if (fileValues.Count > 0)
                                {
                                    for (int i = 0; i < fileValues.Count; i++)
                                    {
                                        if (float.Parse(fileValues[i], CultureInfo.InvariantCulture.NumberFormat) != 0)
                                            cpNonZeroCountList[i]=cpNonZeroCountList[i]+1;
                                    }
                                }
                            }
                        }
                        // The values are per line, and the list is emptied whether or not they
                        // were counted.
                        fileValues.Clear();
                        if (EditorCheck)
                        {
                            if (errorCheck[0] == "OK")
                                file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                        }
                        countlines++;
                    }
                }
                else
                    break;
            }
            // Recorded even for a failed or headerless file, so the last entry always belongs to
            // this call.
            cp_timescale.Add(ts.period);
            cp_timescale_unit.Add(ts.unit);
            // The field is replaced by this call's list. A failure partway through leaves the
            // counts of the rows before it.
            cpNonZeroCounts = cpNonZeroCountList;
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:" + Path.GetFileName(file.FilePath) + " hasn't values.:0";
            }
            return errorCheck;
        }
        /// <summary>
        /// The one check of a core power trace (.cptrace), for the TI_TIME check of a design and
        /// for a single trace. The trace must pass checkCPtraceSyntaxEditor. When the TI_TIME values
        /// of a core are given (voltage changing fastest, as the trace's columns are), each column
        /// must be non-zero for as many samples as its test time takes at the trace's time scale.
        /// Returns { "OK", "Proceed:OK", "0" }, or { "OK", "Warning:&lt;trace&gt;:&lt;text&gt;", "0" }.
        /// </summary>
        internal string[] handlecptrace(string cptracePath, List<string> testTimes)
        {
            string trace = Path.GetFileName(cptracePath);
            // The call also replaces cpNonZeroCounts and appends to cp_timescale and
            // cp_timescale_unit, which the lines below read as their last entries.
            string[] check = checkCPtraceSyntaxEditor(new FileViewModel { FilePath = cptracePath });
            if (check[0] != "OK")
                return new string[] { "OK", "Warning:" + trace + ":" + check[1].Split(':')[1], "0" };
            if (testTimes != null)
            {
                // One test time per trace column: the trace's NoF × NoV columns against the F × V
                // entries of one core in TI_TIME.
                if (testTimes.Count != cpNonZeroCounts.Count)
                    return new string[] { "OK", "Warning:" + trace + ":It has " + cpNonZeroCounts.Count + " columns for " + testTimes.Count + " test times.", "0" };
                // The sample period on a common scale: the trace's time scale multiplied by its
                // unit's c factor.
                double period = cp_timescale[cp_timescale.Count - 1] * mu.unitsByAbrev[cp_timescale_unit[cp_timescale_unit.Count - 1]].c;
                for (int i = 0; i < testTimes.Count; i++)
                {
                    // The test time is scaled the same way with the TI_TIME unit. With a period of
                    // 10 us, a 25 us test time gives 2.5, which rounds up to 3 samples, and a 20
                    // us test time gives exactly 2.
                    double testTime = double.Parse(testTimes[i], CultureInfo.InvariantCulture.NumberFormat) * mu.unitsByAbrev[tiTimeUnit].c;
                    // The 1e-9 subtracted before rounding up keeps a quotient that floating-point
                    // arithmetic leaves just above a whole number, such as 2.0000000001, from
                    // counting one extra sample.
                    int samples = (int)Math.Ceiling(testTime / period - 1e-9);
                    // The first mismatching column ends the check with a warning that names it,
                    // counting from 1.
                    if (samples != cpNonZeroCounts[i])
                        return new string[] { "OK", "Warning:" + trace + ":Column " + (i + 1) + " has " + cpNonZeroCounts[i] + " test samples where TI_TIME takes " + samples + ".", "0" };
                }
            }
            return new string[] { "OK", "Proceed:OK", "0" };
        }

        /// <summary>
        /// Checks a .ttotal2D file like checkPtotalSyntaxSimple, except that the values may be
        /// integers: each line is whitespace-separated numbers with an optional fraction, as in
        /// "318 320.5". The first bad line stops the scan, and a file without data lines fails as
        /// empty.
        /// </summary>
        internal string[] checkTtotalSyntaxSimple(FileViewModel file)
        {
            int countlines = 0;
            bool emptyValues = true;
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            string s = "^(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string[] lines = File.ReadAllLines(file.FilePath);
            foreach (string line in lines)
            {
                if (line == "" || line.StartsWith("#"))
                {
                    countlines++;
                    continue;
                }
                else
                {
                    emptyValues = false;
                    // The appended space lets the last value meet the \s+ of the pattern.
                    string input = line.Trim().Split('#')[0].Trim() + " ";
                    MatchCollection mm = Regex.Matches(input, s);
                    if (mm.Count != 1)
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in .ttotal2D file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                        break;
                    }
                    if (EditorCheck)
                    {
                        if (errorCheck[0] == "OK")
                            file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                    }
                    countlines++;
                }
            }
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }
            return errorCheck;
        }
        /// <summary>
        /// Checks a .ttrace file with the rules of checkPtraceSyntaxSimple: a core-tag header sets
        /// the column count, and each data line must match it. The header must start with C in the
        /// first column, because the raw line is tested.
        /// </summary>
        internal string[] checkTtraceSyntaxSimple(FileViewModel file)
        {
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            bool exitCore = false;
            bool emptyValues = true;
            int NoOfCores = 0;
            int temp = 0;
            int countlines = 0;
            string s1 = "^(?<Cores>[C|_]{1}\\d+\\s*)*$";
            string pattern1 = @"(?<Cores>[C|_]{1}\d+)*";
            string s2 = "^(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string pattern2 = @"(?<values>\d+(\.\d+)?)*";
            Regex r1 = new Regex(s1);
            Regex myreg1 = new Regex(pattern1);
            Regex r2 = new Regex(s2);
            Regex myreg2 = new Regex(pattern2);

            string[] lines = File.ReadAllLines(file.FilePath);
            foreach (string line in lines)
            {
                if (!exitCore)
                {
                    if (line == "" || line.StartsWith("#"))
                    {
                        countlines++;
                        continue;
                    }
                    else
                    {
                        // Tested on the raw line, so an indented header falls into the data branch
                        // and fails that pattern there.
                        if (line.StartsWith("C"))
                        {
                            string input1 = line.Split('#')[0].Trim();
                            int[] gnums1 = myreg1.GetGroupNumbers();
                            MatchCollection mm1 = Regex.Matches(input1, s1);
                            if (mm1.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input1, s1))
                                {
                                    if (match.Success)
                                    {
                                        foreach (Match match1 in Regex.Matches(input1, pattern1))
                                        {
                                            foreach (var gnum in gnums1)
                                            {
                                                string gname = myreg1.GroupNameFromNumber(gnum);
                                                if (gname.Equals("Cores") && match1.Groups[gnum].Value != "")
                                                {
                                                    if (!match1.Groups[gnum].Value.StartsWith("C") && !match1.Groups[gnum].Value.StartsWith("_"))
                                                    {
                                                        exitCore = true;
                                                        errorCheck[0] = "Fail";
                                                        errorCheck[1] = "Error:Check syntax in .ttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                                        break;
                                                    }
                                                    NoOfCores++;
                                                }
                                            }
                                            if (errorCheck[0] != "OK")
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        exitCore = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .ttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // This failure leaves exitCore false and does not break, so later
                                // lines are still checked and a later failure replaces this
                                // message.
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .ttrace file." + ":" + (countlines + 1);
                            }
                        }
                        else
                        {
                            emptyValues = false;
                            string input2 = line.Trim().Split('#')[0].Trim() + " ";
                            int[] gnums2 = myreg2.GetGroupNumbers();
                            MatchCollection mm2 = Regex.Matches(input2, "^(?<values>\\d+(\\.\\d+)?\\s+)*$");
                            if (mm2.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input2, "^(?<values>\\d+(\\.\\d+)?\\s+)*$"))
                                {
                                    if (match.Success)
                                    {
                                        foreach (Match match2 in Regex.Matches(input2, "(?<values>\\d+(\\.\\d+)?)*"))
                                        {
                                            foreach (var gnum in gnums2)
                                            {
                                                string gname = myreg2.GroupNameFromNumber(gnum);
                                                if (gname.Equals("values") && match2.Groups[gnum].Value != "")
                                                    temp++;
                                            }
                                        }
                                        // Each data line must hold one number per counted tag.
                                        if (NoOfCores != temp)
                                        {
                                            exitCore = true;
                                            errorCheck[0] = "Fail";
                                            errorCheck[1] = "Error:Check syntax in .ttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                            break;
                                        }
                                        temp = 0;
                                    }
                                    else
                                    {
                                        exitCore = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .ttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exitCore = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .ttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                break;
                            }
                        }
                        if (EditorCheck)
                        {
                            if (errorCheck[0] == "OK")
                                file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                        }
                        countlines++;
                    }
                }
            }
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }
            return errorCheck;
        }
        /// <summary>
        /// Checks a .cttrace file with the header and data rules of checkCPtraceSyntaxEditor:
        /// "timescale:&lt;n&gt;:&lt;unit&gt;, &lt;label&gt;:&lt;NoF&gt;,
        /// &lt;label&gt;:&lt;NoV&gt;", then NoF × NoV numbers per line. The time scale and
        /// per-column non-zero counts are computed here too but kept local, so this check changes
        /// no field.
        /// </summary>
        internal string[] checkCTtraceSyntaxEditor(FileViewModel file)
        {
            string[] lines = File.ReadAllLines(file.FilePath);
           
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            int timesscale = 0;
            string timescaleunit = "";
            TimeScale ts = new TimeScale();
            int NoOfFrequency = 0;
            int NoOfVoltage = 0;
            int NoOfValues = 0;
            int temp = 0;
            bool exitcttrace = false;
            bool gotparams = false;
            bool emptyValues = true;
            List<int> cpNonZeroCounter = new List<int>();
            int countlines = 0;
            List<int> cpNonZeroCountList = new List<int>();
            List<string> fileValues = new List<string>();
            string s1 = @"^(?<Timescale>\s*(timescale:)\s*\d+)$";
            string pattern1 = @"(?<Timescale>\s*(timescale:)\s*\d+)";
            string s2 = "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string pattern2 = @"(?<values>\d+(\.\d+)?)*";
            Regex r1 = new Regex(s1);
            Regex myreg1 = new Regex(pattern1);
            Regex r2 = new Regex(s2);
            Regex myreg2 = new Regex(pattern2);
            foreach (string line in lines)
            {
                if (!exitcttrace)
                {
                    if (line == "" || line.StartsWith("#"))
                    {
                        countlines++;
                        continue;
                    }
                    else
                    {
                        // Unlike the .cptrace check, the header line leaves emptyValues set, so a
                        // file holding only a header fails as empty.
                        if (line.Split('#')[0].Trim().StartsWith("timescale"))
                        {
                            string[] temp1 = line.Split('#')[0].Trim().Split(',');
                            if (temp1.Length == 3)
                            {
                                if (temp1[0].Trim().Split(':').Length == 3)
                                {
                                    // The unit must pass code 4, as for the .cptrace time scale.
                                    string[] checks = checkUnitsSyntax(temp1[0].Trim().Split(':')[2], "Timescale", 4, countlines);
                                    if (checks[0] == "Fail")
                                    {
                                        exitcttrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines+1);
                                        break;
                                    }
                                    timescaleunit = temp1[0].Trim().Split(':')[2];
                                    string input1 = temp1[0].Trim().Split(':')[0].Trim() + ":" + temp1[0].Trim().Split(':')[1].Trim();
                                    int[] gnums1 = myreg1.GetGroupNumbers();
                                    MatchCollection mm1 = Regex.Matches(input1, s1);
                                    if (mm1.Count == 1)
                                    {
                                        foreach (Match match in Regex.Matches(input1, s1))
                                        {
                                            if (match.Success)
                                            {
                                                foreach (Match match1 in Regex.Matches(input1, pattern1))
                                                {
                                                    foreach (var gnum in gnums1)
                                                    {
                                                        string gname = myreg1.GroupNameFromNumber(gnum);
                                                        if (gname.Equals("Timescale") && match1.Groups[gnum].Value != "")
                                                        {
                                                            if (!match1.Groups[gnum].Value.StartsWith("timescale"))
                                                            {
                                                                exitcttrace = true;
                                                                errorCheck[0] = "Fail";
                                                                errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                                                break;
                                                            }
                                                            // The integer after "timescale:" becomes the period
                                                            // of the local time scale.
                                                            timesscale = Int32.Parse(match1.Groups[gnum].Value.Split(':')[1].Trim(), CultureInfo.InvariantCulture.NumberFormat);
                                                            ts = new TimeScale(timesscale, timescaleunit);
                                                            gotparams = true;
                                                        }
                                                    }
                                                    if (errorCheck[1].Split(':')[0] != "Proceed")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                exitcttrace = true;
                                                errorCheck[0] = "Fail";
                                                errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        exitcttrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcttrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                    break;
                                }
                                // The frequency and voltage counts are read as
                                // "<label>:<integer>", as in the .cptrace header.
                                if (temp1[1].Trim().Split(':').Length == 2)
                                {
                                    if (!Int32.TryParse(temp1[1].Trim().Split(':')[1].Trim(), out NoOfFrequency))
                                    {
                                        exitcttrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check parameter NoF of header in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcttrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check parameter NoF of header in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                    break;
                                }
                                if (temp1[2].Trim().Split(':').Length == 2)
                                {
                                    if (!Int32.TryParse(temp1[2].Trim().Split(':')[1].Trim(), out NoOfVoltage))
                                    {
                                        exitcttrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check parameter NoV of header in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    exitcttrace = true;
                                    errorCheck[0] = "Fail";
                                    errorCheck[1] = "Error:Check parameter NoV of header in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                    break;
                                }
                            }
                            else
                            {
                                exitcttrace = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check header and units in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                break;
                            }
                        }
                        else
                        {
                            emptyValues = false;

                            string input2 = line.Trim().Split('#')[0].Trim() + " ";
                            int[] gnums2 = myreg2.GetGroupNumbers();
                            MatchCollection mm2 = Regex.Matches(input2, "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$");
                            if (mm2.Count == 1)
                            {
                                foreach (Match match in Regex.Matches(input2, "^\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$"))
                                {
                                    if (match.Success)
                                    {
                                        foreach (Match match2 in Regex.Matches(input2, "(?<values>\\d+(\\.\\d+)?)*"))
                                        {
                                            foreach (var gnum in gnums2)
                                            {
                                                string gname = myreg2.GroupNameFromNumber(gnum);
                                                if (gname.Equals("values") && match2.Groups[gnum].Value != "")
                                                {
                                                    fileValues.Add(match2.Groups[gnum].Value);
                                                    temp++;
                                                }
                                            }
                                        }
                                        NoOfValues++;
                                        cpNonZeroCounter.Add(temp);
                                        // Each data line needs NoF × NoV numbers; 2 and 3 give 6.
                                        if (NoOfFrequency*NoOfVoltage != temp)
                                        {
                                            exitcttrace = true;
                                            errorCheck[0] = "Fail";
                                            errorCheck[1] = "Error:Check syntax in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                            break;
                                        }
                                        temp = 0;
                                    }
                                    else
                                    {
                                        exitcttrace = true;
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Check syntax in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exitcttrace = true;
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .cttrace file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                break;
                            }
                        }
                        // The non-zero counts per column are built as in the .cptrace check and
                        // then discarded when the method returns.
                        if (gotparams && !exitcttrace)
                        {
                            if (cpNonZeroCountList.Count == 0)
                            {
                                if (fileValues.Count > 0)
                                {
                                    foreach (var value in fileValues)
                                    {
                                        if (float.Parse(value, CultureInfo.InvariantCulture.NumberFormat) == 0)
                                            cpNonZeroCountList.Add(0);
                                        else
                                            cpNonZeroCountList.Add(1);
                                    }
                                }
                            }
                            else
                            {
                                if (fileValues.Count > 0)
                                {
                                    for (int i = 0; i < fileValues.Count; i++)
                                    {
                                        if (float.Parse(fileValues[i], CultureInfo.InvariantCulture.NumberFormat) != 0)
                                            cpNonZeroCountList[i]++;
                                    }
                                }
                            }
                        }

                        fileValues.Clear();
                        if (EditorCheck)
                        {
                            if (errorCheck[0] == "OK")
                                file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                        }
                        countlines++;

                    }
                }
            }

            // A file without data lines fails as empty, even when its header was valid.
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }
            return errorCheck;
        }


        //2DScheduler output Checkings
        private string[] checkScheduleVectorSyntax(string s, int countlines)
        {
            // Checks one schedule line of a result file: a tag "I<n>,C<n>,V<n>" followed by
            // exactly four whitespace-separated numbers, as in "I1,C3,V2 0 12.5 3 1". The result
            // is { "OK", "Proceed:OK" } or a failure naming the 1-based line.
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            string s2 = "^((?<test>I\\d+,C\\d+,V\\d+)(?<values>\\s+\\d+(\\.\\d+)?)*)$";
            // The test alternative is tried first at each position, so the digits inside the tag
            // are consumed by it and not counted as values. Empty matches between values are
            // skipped below.
            string pattern2 = @"(?<test>I\d+,C\d+,V\d+)|(?<values>\d+(\.\d+)?)*";
            string input2 = s.Trim().Split('#')[0].Trim();
            Regex myreg2 = new Regex(pattern2);
            string input3 = s.Trim().Split('#')[0].Trim();
            int[] gnums2 = myreg2.GetGroupNumbers();
            // The anchored pattern requires the tag first and only numbers after it, so text such
            // as a unit after the numbers fails.
            MatchCollection mm2 = Regex.Matches(input3, s2);
            if (mm2.Count == 1)
            {
                foreach (Match match in Regex.Matches(input3, s2))
                {
                    if (match.Success)
                    {
                        List<string> testList = new List<string>(); List<string> valueList = new List<string>();
                        foreach (Match match2 in Regex.Matches(input3, pattern2))
                        {
                            foreach (var gnum in gnums2)
                            {
                                string gname = myreg2.GroupNameFromNumber(gnum);
                                if (gname.Equals("test") && match2.Groups[gnum].Value != "")
                                {
                                    testList.Add(match2.Groups[gnum].Value);
                                }
                                if (gname.Equals("values") && match2.Groups[gnum].Value != "")
                                {
                                    valueList.Add(match2.Groups[gnum].Value);
                                }

                            }
                        }
                        // Exactly one tag and four values are required; "I1,C3,V2 0 12.5 3" fails.
                        if ((testList.Count != 1) || (valueList.Count != 4))
                        {
                            errorCheck[0] = "Fail";
                            errorCheck[1] = "Error:Check syntax in .r2d file. ";
                            errorCheck[1] += "Unknown format in line " + (countlines + 1) + ".:" + (countlines + 1);
                        }
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in .r2d file. ";
                        errorCheck[1] += "Unknown format in line " + (countlines + 1) + ".:" + (countlines + 1);
                    }
                }
            }
            else
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:Check syntax in .r2d file. ";
                errorCheck[1] += "Unknown format in line " + (countlines + 1) + ".:" + (countlines + 1);
            }


            return errorCheck;
        }

        //Tests Write Parse
        internal string[] CheckTestsFromFile(FileViewModel SOCName)
        {

            // Checks a schedule result file (.r2d). The keys Runtime, Schedule_Time and
            // Lower_Bound (each a number with a code-4 unit), Bus (a number) and ATE_F (a number
            // with a code-16 unit) are all required. Every other non-comment line must be a
            // schedule line accepted by checkScheduleVectorSyntax. The result is { "OK",
            // "Proceed:Syntax OK." } or { "FAIL", "Error:...:0", errors... }.
            int countlines = 0;
            string[] checkOne = new string[] { "OK", "Proceed:Syntax OK." };
            string[] checktemp = new string[3];
            string[] checktempunits = new string[3];
            List<string> errorStack = new List<string>();
            List<string> InputStringParameters = new List<string>();
            List<string> TestParam = new List<string> { "Runtime", "Schedule_Time", "Lower_Bound", "Bus", "ATE_F" };
            List<string> MandatoryParam = new List<string> { "Runtime", "Schedule_Time", "Lower_Bound", "Bus", "ATE_F" };
            List<string> OptionalParam = new List<string>();
            List<string> missingMandParams = new List<string>();
            List<string> differences = new List<string>();
            List<string> missingOptionalParams = new List<string>();

            string[] lines = File.ReadAllLines(SOCName.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0 || (lines[i].StartsWith("#", StringComparison.InvariantCultureIgnoreCase)))
                {
                    countlines++;
                    continue;
                }
                // A schedule line has no ':', so its whole text lands in temp[0] and reaches the
                // final else branch.
                string[] temp = lines[i].Split('#')[0].Trim().Split(':');
                if (temp[0] == "Runtime")
                {
                    // A key without a value writes checktemp but adds no error and does not record
                    // the key, so the file fails only through the missing-key message.
                    if (temp.Length < 2)
                    {
                        checktemp[0] = "Fail";
                        checktemp[1] = "Error:Check Runtime Parameter. Wrong syntax or some value is missing.:" + (countlines + 1);
                    }
                    else
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "Runtime", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check Runtime unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        // A number plus its unit, as in "Runtime:12.5:us"; both errors are
                        // reported when both parts are wrong.
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "Runtime", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                }
                else if (temp[0] == "Schedule_Time")
                {
                    if (temp.Length < 2)
                    {
                        checktemp[0] = "Fail";
                        checktemp[1] = "Error:Check Schedule_Time Parameter. Wrong syntax or some value is missing.:" + (countlines + 1);
                    }
                    else
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "Schedule_Time", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check Schedule_Time unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "Schedule_Time", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                }
                else if (temp[0] == "Lower_Bound")
                {
                    if (temp.Length < 2)
                    {
                        checktemp[0] = "Fail";
                        checktemp[1] = "Error:Check Lower_Bound Parameter. Wrong syntax or some value is missing.:" + (countlines + 1);
                    }
                    else
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "Lower_Bound", 4, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check Lower_Bound unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "Lower_Bound", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                }
                else if (temp[0] == "Bus")
                {
                    if (temp.Length < 2)
                    {
                        checktemp[0] = "Fail";
                        checktemp[1] = "Error:Check Bus Parameter. Wrong syntax or some value is missing.:" + (countlines + 1);
                    }
                    else
                    {
                        InputStringParameters.Add(temp[0]);
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "Bus", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                    }
                }
                else if (temp[0] == "ATE_F")
                {
                    if (temp.Length < 2)
                    {
                        checktemp[0] = "Fail";
                        checktemp[1] = "Error:Check ATE_F Parameter. Wrong syntax or some value is missing.:" + (countlines + 1);
                    }
                    else
                    {
                        InputStringParameters.Add(temp[0]);
                        if (temp.Length == 3)
                            checktempunits = checkUnitsSyntax(temp[2], "ATE_F", 16, countlines);
                        else
                        {
                            checktempunits[0] = "Fail";
                            checktempunits[1] = "Error:Check ATE_F unit dimension. Wrong syntax or it is missing.:" + (countlines + 1);
                        }
                        checktemp = checkSoCSimpleValueSyntax(temp[1], "ATE_F", countlines);
                        if (checktemp[0] != "OK")
                            errorStack.Add(checktemp[1]);
                        if (checktempunits[0] != "OK")
                            errorStack.Add(checktempunits[1]);
                    }
                }
                else
                {
                    // i and countlines both count every line from zero, so either gives the line
                    // number.
                    checktemp = checkScheduleVectorSyntax(lines[i].Split('#')[0].Trim(), i);
                    if (checktemp[0] != "OK")
                        errorStack.Add(checktemp[1]);
                }
                if (EditorCheck)
                {
                    if (checkOne[0] == "OK")
                        SOCName.ErrorColorLineDef = checkOne[1]+":"+(countlines+1);
                }
                countlines++;
            }
            differences = TestParam.Except(InputStringParameters).ToList();
            missingOptionalParams = differences.Intersect(OptionalParam).ToList();
            missingMandParams = differences.Intersect(MandatoryParam).ToList();
            

            if (missingMandParams.Count > 0 || errorStack.Count > 0)
            {
                checkOne = new string[errorStack.Count + 2];
                checkOne[0] = "FAIL";
                checkOne[1] = "Error:";
                if (missingMandParams.Count > 0)
                {
                    for (int k = 0; k < missingMandParams.Count; k++)
                    {
                        if (missingMandParams.Count - 1 == k)
                            checkOne[1] += missingMandParams[k] + " should incorporated in schedule description. Check file (.r2d). ";
                        else
                            checkOne[1] += (missingMandParams[k] + ", ");
                    }
                }
                if (errorStack.Count > 0)
                {
                    checkOne[1] += "There are Vector errors.";
                    for (int i = 0; i < errorStack.Count; i++)
                    {
                        checkOne[2 + i] = errorStack[i];
                    }
                }
                checkOne[1] += ":0";
            }
            else
            {
                if (missingOptionalParams.Count > 0)
                {
                    checkOne[1] = "Warning:";

                    for (int i = 0; i < missingOptionalParams.Count; i++)
                    {

                    }
                    checkOne[1] += ":0";
                }
            }

            return checkOne;
        }

        //FLP Checkings
        internal string[] checkFLPSyntax(FileViewModel file)
        {
            // Checks a floorplan (.flp) file. Each data line is a core tag (C or '_' followed by
            // digits) and then exactly four numbers, as in "C1 0.002 0.003 0 0". At the end, the
            // number of accepted lines must equal the number of tags counted, so every line
            // contributes one tag. The first bad line stops the scan.
            int countlines = 0;
            int NoOfCore = 0;
            int NoOfValues = 0;
            int temp = 0;
            bool emptyValues = true;
            string[] errorCheck = new string[] { "OK", "Proceed:OK" };
            string[] lines = File.ReadAllLines(file.FilePath);
            // The anchored test checks only the overall shape. The counts come from pattern2
            // below, which reads "C1" as one tag rather than C followed by the number 1.
            string s2 = "^(?<core>C|_{1}\\d+)\\s*(?<values>\\d+(\\.\\d+)?\\s+)*$";
            string pattern2 = @"((?<core>(C|_)\d+)|(?<values>\d+(\.\d+)?))*";
            foreach (string line in lines)
            {
                if (line == "" || line.StartsWith("#"))
                {
                    countlines++;
                    continue;
                }
                else
                {
                    emptyValues = false;
                    string input2 = line.Trim().Split('#')[0].Trim() + " ";
                    Regex myreg2 = new Regex(pattern2);
                    int[] gnums2 = myreg2.GetGroupNumbers();
                    MatchCollection mm2 = Regex.Matches(input2, s2);
                    if (mm2.Count == 1)
                    {
                        // pattern2 can match empty text between values, and empty group values are
                        // skipped.
                        foreach (Match match in Regex.Matches(input2, pattern2))
                        {
                            foreach (var gnum in gnums2)
                            {
                                string gname = myreg2.GroupNameFromNumber(gnum);
                                if (gname.Equals("values") && match.Groups[gnum].Value != "")
                                {
                                    double testParse = 0;
                                    bool parseSuccess = Double.TryParse(match.Groups[gnum].Value, NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out testParse);
                                    if (!parseSuccess)
                                    {
                                        errorCheck[0] = "Fail";
                                        errorCheck[1] = "Error:Unknown format in line " + (countlines + 1) + ".:" + (countlines + 1);
                                        errorCheck[1] += ". Content of line: " + testParse;
                                        break;
                                    }
                                    else
                                    {
                                        NoOfValues++;
                                    }
                                }
                                else if (gname.Equals("core") && match.Groups[gnum].Value != "")
                                {
                                    NoOfCore++;
                                }
                            }
                            if (errorCheck[0] != "OK")
                            {
                                break;
                            }
                        }
                        if (errorCheck[0] == "OK")
                        {
                            // NoOfValues is reset after each good line, so the four-number rule
                            // applies per line.
                            if (NoOfValues != 4)
                            {
                                errorCheck[0] = "Fail";
                                errorCheck[1] = "Error:Check syntax in .flp file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                                break;
                            }
                            NoOfValues = 0;
                        }
                        // Counts accepted lines, compared with NoOfCore after the loop.
                        temp++;
                    }
                    else
                    {
                        errorCheck[0] = "Fail";
                        errorCheck[1] = "Error:Check syntax in .flp file (Line " + (countlines + 1) + "). :" + (countlines + 1);
                        break;
                    }
                }
                if (EditorCheck)
                {
                    if (errorCheck[0] == "OK")
                        file.ErrorColorLineDef = errorCheck[1] + ":" + (countlines + 1);
                }
                countlines++;
            }
            if (errorCheck[0] == "OK")
            {
                // The totals differ when any accepted line did not yield exactly one tag.
                if (temp != NoOfCore)
                {
                    errorCheck[0] = "Fail";
                    errorCheck[1] = "Error:Check syntax in .flp file.:" + (countlines + 1);
                }
            }
            if (emptyValues)
            {
                errorCheck[0] = "Fail";
                errorCheck[1] = "Error:File hasn't values. :0";
            }


            return errorCheck;
        }
    }
}

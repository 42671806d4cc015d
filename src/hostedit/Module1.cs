/*
 * Rewrites the Windows hosts file so that it drops old print-server lines and gains the new ones,
 * after saving a copy beside it. Main makes one pass per new entry. Each pass reads the whole file
 * through the Scripting.FileSystemObject COM object and keeps only the lines that survive the
 * filter. It then overwrites the file with those lines followed by the entry. Every pass re-reads
 * what the previous pass wrote, so the entries pile up in array order.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
// Adds DNS entries for the print servers to \system32\drivers\etc\hosts

namespace ConsoleApplication1
{
    static class Module1
    {
        /// <summary>
        /// read a hosts file and add ip/dns combos.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            int caseMode = 0;
            int lineIndex = 0;
            string removeKey = null;
            object upperLine = null;
            object newContents = null;
            string entry = null;
            // Index 0 is never read because the loop starts at 1. Passes 6 and 7 find no item
            // here, so they reuse the last key, already upper-cased.
            object[] RemoveMe = {
                null,
                "# Pharos Print Servers",
                "printsrv_alpha",
                "printsrv_beta",
                "printsrv-gamma",
                "printsrv-delta"
            };
            object[] AddMe = {
                null,
                "# Campus Print Servers",
                "203.0.113.85\talpha.print.campus.example ",
                "203.0.113.87\tbravo.print.campus.example ",
                "203.0.113.88\tcharlie.print.campus.example ",
                "203.0.113.85\talpha ",
                "203.0.113.87\tbravo ",
                "203.0.113.88\tcharlie "
            };

            int index;
            object textStream;
            object fileSystem;
            string hostsPath;
            object line;
            // Clearing non-Normal attributes such as read-only lets the later write-mode open
            // succeed.
            hostsPath = System.Environment.SystemDirectory + @"\drivers\etc\hosts";
            if (FileSystem.GetAttr(hostsPath) != FileAttribute.Normal)
            {
                FileSystem.SetAttr(hostsPath, FileAttribute.Normal);
            }
            FileSystem.FileCopy(hostsPath, hostsPath + "_backup");
            for (index = 1; index <= Information.UBound(AddMe, 1); index++)
            {
                // The file is reopened on every pass because the previous pass replaced its
                // contents.
                fileSystem = Interaction.CreateObject("Scripting.FileSystemObject", "");
                // Mode 1 opens the file for reading.
                textStream = NewLateBinding.LateGet(fileSystem, null, "OpenTextFile", new object[] { hostsPath, 1 }, null, null, null);
                if (index <= Information.UBound(RemoveMe, 1))
                {
                    removeKey = Conversions.ToString(RemoveMe[index]);
                }
                // Index never exceeds UBound(AddMe) inside the loop, so entry always advances.
                if (index <= Information.UBound(AddMe, 1))
                {
                    entry = Conversions.ToString(AddMe[index]);
                }
                while (!Conversions.ToBoolean(NewLateBinding.LateGet(textStream, null, "AtEndOfStream", new object[0], null, null, null)))
                {
                    line = NewLateBinding.LateGet(textStream, null, "Readline", new object[0], null, null, null);
                    if (caseMode == 0)
                    {
                        // Upper-casing both the line and the key makes the match case-insensitive,
                        // so "printsrv_ALPHA" is also removed.
                        upperLine = NewLateBinding.LateGet(null, typeof(Strings), "UCase", new object[] { line }, null, null, null);
                        removeKey = Strings.UCase(removeKey);
                    }
                    // lineIndex stays 0, so every line goes through the filter below.
                    if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(lineIndex, Operators.SubtractObject(NewLateBinding.LateGet(textStream, null, "Line", new object[0], null, null, null), 1), false), lineIndex == 0)))
                    {
                        // A line is kept only if it lacks the key and differs exactly from the
                        // entry about to be appended. The exact check stops an entry already in
                        // the file from being written twice.
                        if (Strings.InStr(Conversions.ToString(line), removeKey, CompareMethod.Binary) == 0
                            && Strings.InStr(Conversions.ToString(upperLine), removeKey, CompareMethod.Binary) == 0
                            && !string.IsNullOrEmpty(removeKey)
                            && Operators.CompareString(Conversions.ToString(line), entry, false) != 0)
                        {
                            // The first concatenation treats the null start as an empty string.
                            newContents = Operators.ConcatenateObject(Operators.ConcatenateObject(newContents, line), "\r\n");
                        }
                    }
                    else
                    {
                        newContents = Operators.ConcatenateObject(Operators.ConcatenateObject(newContents, line), "\r\n");
                    }
                }
                NewLateBinding.LateCall(textStream, null, "Close", new object[0], null, null, null, true);
                fileSystem = Interaction.CreateObject("Scripting.FileSystemObject", "");
                // Mode 2 opens the file for writing and replaces everything in it.
                textStream = NewLateBinding.LateGet(fileSystem, null, "OpenTextFile", new object[] { hostsPath, 2 }, null, null, null);
                NewLateBinding.LateCall(textStream, null, "write", new object[] { newContents }, null, null, null, true);
                if (index <= Information.UBound(AddMe, 1))
                {
                    // The entry is written without a line break, and the next pass's read and
                    // rewrite adds one.
                    NewLateBinding.LateCall(textStream, null, "write", new object[] { entry }, null, null, null, true);
                }
                NewLateBinding.LateCall(textStream, null, "Close", new object[0], null, null, null, true);
                // The buffer is cleared so the next pass builds its text only from the file as it
                // now stands.
                newContents = "";
            }
        } // end of Main

    }

}

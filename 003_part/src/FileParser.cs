/*
 * Reads a keyboard layout text file and turns it into an array of KeyMap entries. The constructor
 * loads every line, and GetLayout then strips "//" comments and blank lines, groups the remaining
 * lines into blocks that each start at a keyword line, and checks that the last line is ENDKBD. It
 * parses the SHIFTSTATE block first because its list of modifier states is handed to the layout
 * parser, which then parses the LAYOUT block. Either block being absent raises
 * LayoutFormatException.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LayoutConverter
{
    public class FileParser
    {
        /// <summary>
        /// Raw file lines kept from the constructor; each GetLayout call cleans and splits them
        /// again.
        /// </summary>
        private string[] _readFile;

        /// <summary>
        /// FindKeyword returns the first entry that is a prefix of a line, so order decides the
        /// name returned: "ALT-CTRL" matches "ALT" first. No entry before "SHIFTSTATE", "LAYOUT" or
        /// "ENDKBD" is a prefix of them, so those three names come back intact. "SHIFT" would also
        /// match "SHIFTSTATE", which is why it must stay after it. A data line that happens to
        /// begin with any entry would start a new block.
        /// </summary>
        private static string[] keywords = new string[] {
            "SHIFT-",
            "ALT",
            "DEADKEY",
            "KEYNAME",
            "ENDKBD",
            "KEY",
            "BASE",
            "SHIFTSTATE",
            "CTRL",
            "LAYOUT",
            "SHIFT",
            "CTRL-SHIFT",
            "ALT-CTRL",
            "ALT-SHIFT",
            "ALT-CTRL-SHIFT",
            "CAPSLOCK",
            "SGCAPS",
            "KBD"
        };

        public FileParser(string filePath)
        {
            // The whole file is read at once, so file access errors come from this constructor.
            _readFile = File.ReadAllLines(filePath);
        }

        public KeyMap[] GetLayout()
        {
            string[] clearedData = ClearAndSplit(_readFile);
            string[][] dataBlocks = Split(clearedData);

            ShiftStateSectionParser shiftStateSectionParser = new ShiftStateSectionParser();
            string[] rawShiftStateData = GetSection(dataBlocks, "SHIFTSTATE");
            if (rawShiftStateData == null)
            {
                throw new LayoutFormatException("No shift state had been found");
            }

            // The shift states must be parsed before the layout, because the layout parser
            // receives them at construction.
            LayoutSectionParser layoutSubsectionParser = new LayoutSectionParser(shiftStateSectionParser.Parse(rawShiftStateData));

            string[] rawLayoutData = GetSection(dataBlocks, "LAYOUT");
            if (rawLayoutData == null)
            {
                throw new LayoutFormatException("No layout had been found");
            }

            return layoutSubsectionParser.Parse(rawLayoutData);
        }

        private string[] ClearAndSplit(string[] lines)
        {
            List<string> data = new List<string>();

            foreach (string line in lines)
            {
                // Everything from the first "//" onward is dropped, and a line with nothing before
                // it gives an empty string.
                string result = line.Split(new[] {"//"}, StringSplitOptions.None)[0];

                result = result.Trim(null);
                // Lines left empty after trimming are skipped, so later steps only see lines with
                // content.
                if (result != String.Empty)
                {
                    data.Add(result);
                }
            }

            return data.ToArray();
        }

        private string[][] Split(string[] lines)
        {
            List<string[]> dataBlocks = new List<string[]>();
            List<string> dataBlock = new List<string>();

            foreach (string line in lines)
            {
                // A keyword line closes the block collected so far and opens a new one that begins
                // with that keyword line. Lines seen before the first keyword form a block whose
                // first line is not a keyword.
                if (IsKeyword(line))
                {
                    if (dataBlock.Count != 0)
                    {
                        dataBlocks.Add(dataBlock.ToArray());
                    }

                    dataBlock = new List<string>();
                }

                dataBlock.Add(line);
            }

            // The last cleaned line must start with ENDKBD. The ENDKBD block is never added to the
            // result, because a block is stored only when the next keyword arrives.
            if (FindKeyword(lines[lines.Length - 1]) != "ENDKBD")
            {
                throw new LayoutFormatException("No closing tag found");
            }

            return dataBlocks.ToArray();
        }

        private static bool IsKeyword(string line)
        {
            return FindKeyword(line) != null;
        }

        private static string GetKeyword(string[] dataBlock)
        {
            return FindKeyword(dataBlock[0]);
        }

        private static string FindKeyword(string line)
        {
            foreach (string keyword in keywords)
            {
                if (line.StartsWith(keyword))
                {
                    return keyword;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first block whose header keyword equals the section name. The header line
        /// stays in the block, or null is returned when no block matches.
        /// </summary>
        private static string[] GetSection(string[][] dataBlocks, string section)
        {
            foreach (string[] keyValues in dataBlocks)
            {
                if (GetKeyword(keyValues) == section)
                {
                    return keyValues;
                }
            }

            return null;
        }
    }
}

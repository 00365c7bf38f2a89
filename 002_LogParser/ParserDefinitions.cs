using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bellavex.LogParser
{
    /// <summary>
    /// Holds the named parser definitions together with the name of the one used by default.
    /// </summary>
    public class ParserDefinitions
    {
        public static string EmptyParserName = "<Blank>";

        public ParserDefinitions()
        {
            DefaultParserName = string.Empty;
            Parsers = new List<ParserDefinition>();
        }

        public List<ParserDefinition> Parsers { get; private set; }

        /// <summary>
        /// the name of the default parser setting
        /// </summary>
        public string DefaultParserName { get; set; }

        /// <summary>
        /// retrieves a copy of the default parser configuration, or a new blank one if none is defined
        /// </summary>
        public ParserDefinition GetDefaultParserDef(string filename)
        {
            FileInfo fileInfo = new FileInfo(filename);

            // dynamic default parser - should use for new a file
            ParserDefinition parserDef = GetParserDefinition(DefaultParserName);

            // If DefaultParserName matches no entry, a blank definition is returned instead. This
            // includes the empty name set by the constructor.
            if (parserDef == null)
            {
                parserDef = new ParserDefinition();
            }
            else
            {
                // Returns a new instance built from the stored definition rather than the stored
                // instance itself.
                parserDef = new ParserDefinition(parserDef);
            }
            return parserDef;
        }

        /// <summary>
        /// looks for the parserdefinition with a specific name
        /// </summary>
        /// <param name="parserName">the parser name to find</param>
        public ParserDefinition GetParserDefinition(string parserName)
        {
            foreach (ParserDefinition testDef in Parsers)
            {
                // Exact, case-sensitive match, and the first match in list order wins. The removal
                // methods below match names ignoring case.
                if (testDef.ParserName == parserName)
                {
                    return testDef;
                }
            }

            return null;
        }

        /// <summary>
        /// used to recreate the empty parser definition
        /// </summary>
        public void AddEmptyParserDef()
        {
            // remove prior empty parser config
            for (int i = Parsers.Count - 1; i >= 0; i--)
            {
                ParserDefinition testDef = Parsers[i];

                // Walks backwards so removing an entry does not shift the entries still to be
                // visited. The name match ignores case.
                if (String.Compare(testDef.ParserName, EmptyParserName, true) == 0)
                {
                    Parsers.Remove(testDef);
                }
            }

            // create default parser config - need a default creatable parserconfig when no configurations defined
            Parsers.Add(new ParserDefinition(EmptyParserName, "", 1,
                AppConfig.Instance.AppPreferencesConfig.DefaultDateFormat, string.Empty, string.Empty));
        }

        /// <summary>
        /// Remove all of the parser configurations and add the original, basic one
        /// </summary>
        public void RemoveAllParserDefinitions()
        {
            // remove all of the parser config
            Parsers.Clear();
            // write it to the configuration
            AppConfig.Instance.XmlWrite();

            // re-add the one with blank values
            AddEmptyParserDef();
        }

        /// <summary>
        /// remove the parser definitions with the given name
        /// </summary>
        /// <param name="parserDefinitionName"></param>
        public void RemoveParserDefinition(string parserDefinitionName)
        {
            // remove PRIOR matching parser config - to replace prior
            for (int i = Parsers.Count - 1; i >= 0; i--)
            {
                ParserDefinition testDef = Parsers[i];

                // Case-insensitive, so "MyParser" also removes "myparser". Walking backwards keeps
                // the indices of unvisited entries stable.
                if (String.Compare(testDef.ParserName, parserDefinitionName, true) == 0)
                {
                    Parsers.Remove(testDef);
                }
            }

            // write it to the configuration
            AppConfig.Instance.XmlWrite();

            // re-add the one with blank values
            AddEmptyParserDef();
        }

        /// <summary>
        /// define a new parser definition or overwrite an existing
        /// </summary>
        /// <param name="parserDef"></param>
        public void SetParserDefinition(ParserDefinition parserDef, bool defaultParser)
        {
            // This also writes the configuration and re-adds the blank definition, so any entry
            // with this name, in any casing, is replaced.
            RemoveParserDefinition(parserDef.ParserName);

            // add new parser config
            Parsers.Add(new ParserDefinition(parserDef));

            if (defaultParser)
            {
                // The default name only changes when the flag is set. Otherwise the previous
                // default is kept.
                DefaultParserName = parserDef.ParserName;
            }

            // write it to the configuration
            AppConfig.Instance.XmlWrite();
        }

        /// <summary>
        /// Compares in list order, so the same definitions in a different order are not equal.
        /// </summary>
        protected bool Equals(ParserDefinitions other)
        {
            bool result = true;

            if (DefaultParserName != other.DefaultParserName)
            {
                return false;
            }

            // check there are the same number of parser definitions
            if (Parsers.Count != other.Parsers.Count)
            {
                return false;
            }

            // check each parserdefinition to see if it is equal to another
            for (int i = 0; i < Parsers.Count; i++)
            {
                if (Parsers[i] != other.Parsers[i])
                {
                    return false;
                }
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ParserDefinitions) obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(ParserDefinitions left, ParserDefinitions right)
        {
            // object.Equals returns true for two nulls and false when only one side is null;
            // otherwise it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(ParserDefinitions left, ParserDefinitions right)
        {
            return !(left == right);
        }
    }
}

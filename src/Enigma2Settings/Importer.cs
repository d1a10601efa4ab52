/*
 * Reads an Enigma2 settings folder into a Bouquet. readBouquets scans bouquets.tv or
 * bouquets.radio for SERVICE lines. For each user bouquet file they name, importUserBouquet
 * collects that file's service lines as keys, and loadDataFromLamedb then scans lamedb for the
 * transponder and service records that match those keys. lamedb is read again in full for every
 * user bouquet. The static channelNumber counter grows with each service line across all calls.
 * Each reader is closed in a finally block, and errors are logged and rethrown.
 */
using System;
using System.Linq;
using System.IO;
using Enigma2Settings;
using TvLibrary.Channels;

namespace Enigma2Settings
{
    class Importer
    {
        #region singleton

        private Importer()
        {
        }

        private static Importer instance = null;

        /// <summary>
        /// This lazily creates the one instance on the first call. Every other method here is
        /// static and needs no instance.
        /// </summary>
        public static Importer getInstance()
        {
            if (instance == null)
            {
                instance = new Importer();
            }
            return instance;
        }
        #endregion

        public static Bouquet readBouquets(string filePath,
                                          Boolean isTv, 
                                          string DEBUG_SECTION_IN)
        {
            // The parameter is a string passed by value, so this assignment changes only the local
            // copy and the caller's value stays the same.
            DEBUG_SECTION_IN = Enigma2Settings.Constants.DEBUG_SECTION_READ_BOUQUETS;
            string line;
            int startPoint;
            int endPoint;
            string userBouquetFileName;
            int bouquetIndex = 0;
            string fileLocation;
            Bouquet bouquet;

            if (isTv)
            {
                // The folder and file name are joined with '/', which Windows paths also accept.
                fileLocation = filePath + Path.AltDirectorySeparatorChar + "bouquets.tv";
                bouquet = new Bouquet(filePath, "bouquets.tv");
            }
            else
            {
                fileLocation = filePath + Path.AltDirectorySeparatorChar + "bouquets.radio";
                bouquet = new Bouquet(filePath, "bouquets.radio");
            }


            // The reader opens before the try block. A missing file therefore throws straight to
            // the caller, with no log entry and nothing to close.
            StreamReader reader = new StreamReader(fileLocation);

            try
            {
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    //SERVICE \"userbouquet.SkyItalia_Serie_Mondiali.tv\"
                    if (line.Contains(Enigma2Settings.Constants.SERVICE))
                    {
                        // If "userbouquet" is absent, startPoint is -1 and Substring throws. For
                        // example, a line ending in "userbouquet.news.tv" ORDER BY bouquet starts
                        // the cut at the u and ends it just after .tv. Trim and Replace then leave
                        // userbouquet.news.tv.
                        startPoint = line.IndexOf(Enigma2Settings.Constants.USERBOUQUET);
                        if (isTv)
                        {
                            // Adding the extension's length ends the cut just after the last ".tv" or
                            // ".radio", so a name holding the extension text is kept whole.
                            // If the name is missing, LastIndexOf gives -1 and Substring throws.
                            endPoint = line.LastIndexOf(Enigma2Settings.Constants.TV_EXTENSION) + Enigma2Settings.Constants.TV_EXTENSION.Length;
                        }
                        else
                        {
                            endPoint = line.LastIndexOf(Enigma2Settings.Constants.RADIO_EXTENSION) + Enigma2Settings.Constants.RADIO_EXTENSION.Length;
                        }
                        userBouquetFileName = (line.Substring(startPoint, endPoint - startPoint)).Trim().Replace("\"", "");

                        // The user bouquet must be imported first, because lamedb lines are
                        // matched against the keys it has just collected.
                        UserBouquet userBouquet = Importer.importUserBouquet(filePath, userBouquetFileName, DEBUG_SECTION_IN);
                        Importer.loadDataFromLamedb(userBouquet, filePath, DEBUG_SECTION_IN);
                        bouquet.AddUserBouquet(bouquetIndex, userBouquet);
                        bouquetIndex++;
                    }
                }

                return bouquet;
            }
            catch (Exception e)
            {
                Log4E2Sets.Error((int)Enigma2Settings.Constants.LOG_LEVEL, "Error during readBouquets on file {0}, exception: {1}",
                 fileLocation, e.StackTrace);
                // The log holds only the stack trace and not the exception message.
                throw e;
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// This is public and static. It counts every TV or radio service line read by
        /// importUserBouquet over all bouquets and calls, and nothing here resets it.
        /// </summary>
        public static int channelNumber;
        private static UserBouquet importUserBouquet(string filePath, string fileName, string DEBUG_SECTION_IN)
        {
            DEBUG_SECTION_IN = Enigma2Settings.Constants.DEBUG_SECTION_IMPORT_USER_BOUQUETS;
            string line = "";
            StreamReader reader = new StreamReader(filePath + Path.AltDirectorySeparatorChar + fileName);
            // Skips blank lines until the first non-blank one, which is read as the #NAME header.
            // An empty file, or one made only of blank lines, gives an empty name and no services.
            do
            {
                line = reader.ReadLine() ?? "";
            }
            while (line.Trim().Length == 0 && !reader.EndOfStream);
            // "#NAME" is removed wherever it appears in the line, so "#NAME News" becomes "News".
            // A first line that lacks the header is still used whole as the name.
            line = line.Replace(Enigma2Settings.Constants.HASH_NAME, "");
            line = line.Trim();

            // The TV or radio flag comes from a case-sensitive ".tv" ending on the file name. A
            // ".TV" name counts as radio.
            UserBouquet userBouquet = new UserBouquet(filePath, fileName, line, fileName.EndsWith(Constants.TV_EXTENSION));
            
            try
            {
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    if (line.StartsWith(Enigma2Settings.Constants.HASH_SERVICE_RADIO)||
                        line.StartsWith(Enigma2Settings.Constants.HASH_SERVICE_TV))
                    {
                        userBouquet.AddServiceAndTransponderKeys(line);
						channelNumber+=1;
                    }

                }

                return userBouquet;
            }
            catch (Exception e)
            {
                Log4E2Sets.Error((int)Enigma2Settings.Constants.LOG_LEVEL, "Error during readBouquets on file {0}, exception: {1}",
                 fileName, e.StackTrace);
                throw e;
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Every line of lamedb is compared with the bouquet's keys. Transponder keys are checked
        /// first, so a line that matches both kinds is stored as a transponder.
        /// </summary>
        private static void loadDataFromLamedb(UserBouquet userBouquet, string filePath, string DEBUG_SECTION_IN)
        {

            DEBUG_SECTION_IN = Enigma2Settings.Constants.DEBUG_SECTION_LOAD_DATA_FROM_LAMEDB; 
            string fileLocation = filePath + Path.AltDirectorySeparatorChar + Enigma2Settings.Constants.LAME_DB;

            StreamReader reader = new StreamReader(fileLocation);

            try

            {
                string[] tmpServiceLines;
                string line;

                while (!reader.EndOfStream)
                {
                    // Blank lines at the end of the file leave an empty line, which matches no key.
                    do
                    {
                        line = reader.ReadLine();
                    } while (line.Length == 0 && !reader.EndOfStream);

                    if (userBouquet.ContainsTransponder(line))
                    {
                        string key = line;

                        // A transponder record is its key line plus the next non-blank line.
                        do
                        {
                            // If a matched key is the last line of the file, ReadLine returns
                            // null. The Length check then throws, and the catch logs it and
                            // rethrows.
                            line = reader.ReadLine();
                        } while (line.Length == 0);

                        userBouquet.AddTransponderData(key, line);
                    }

                    else if (userBouquet.ContainsServiceLamedbID(line))
                    {
                        // A service record is three lines: the key and the next two non-blank
                        // lines. AddServiceData receives them in that order.
                        tmpServiceLines = new string[3];
                        string key = line;
                        tmpServiceLines[0] = key;
                        do
                        {
                            line = reader.ReadLine();
                        } while (line.Length == 0);
                        tmpServiceLines[1] = line;
                        do
                        {
                            line = reader.ReadLine();
                        } while (line.Length == 0);
                        tmpServiceLines[2] = line;
                        userBouquet.AddServiceData(key, tmpServiceLines);
                    }
                }
            }
            catch (Exception e)
            {
                Log4E2Sets.Error((int)Enigma2Settings.Constants.LOG_LEVEL, "Error during loadDataFromLamedb for userBouquet {0}, exception: {1}",
                 userBouquet.GetGroupName(), e.StackTrace);
                throw e;
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }
        }
    }
}

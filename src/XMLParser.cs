/*
 * Keeps, for each of six question types and three difficulties, a static pool of question
 * positions not yet asked, and draws quiz questions from localized XML TextAssets without
 * repeating one until its pool is used up. Start fills the pools when the Play scene opens, either
 * with every position 0..n-1 of each XML file or from '|'-joined strings that saveLists wrote to
 * PlayerPrefs. returnQuestion picks a weighted random type while capping runs of one type at two,
 * removes a random position from the matching pool, refills that pool through its pop method once
 * it empties, and returns the question node's texts. The folder comes from
 * JeziciAnimacije.izabraniJezik at each call, so one language setting drives every loader. The
 * pools are null until Start runs in the Play scene, so returnQuestion and saveLists depend on it
 * having run first. The remaining methods read menu and game strings and pick distinct random
 * names from other XML files.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

//GLAVNA KLASA ZA QNA
public class XMLParser : MonoBehaviour
{
    /// <summary>
    /// Scratch slot for the last TextAsset loaded. Every loader overwrites it and parses it into
    /// its own XmlDocument at once, so no method relies on an earlier value still being here.
    /// </summary>
    private TextAsset aset;
    /// <summary>
    /// Type string from the previous draw in returnQuestion. It starts empty, so the first draw
    /// never matches it. It is an instance field, so each new component starts with no run history.
    /// </summary>
    private string prethodniTipPitanja = string.Empty;

    /// <summary>
    /// Length of the current run of prethodniTipPitanja. After a finished draw it is 1 or 2. The
    /// value 3 only tells the do-while in returnQuestion to draw again.
    /// </summary>
    private int brojPrethodnihTipPitanja;

    //LISTA ID-JEVA NEPREGOVORENIH PITANJA
    static ArrayList easyCityList = null;
    /// <summary>
    /// Each pool holds positions of question nodes under the root element of its XML file that have
    /// not yet been drawn. The pools are static, so every instance and every scene load sees the
    /// same lists.
    /// </summary>
    static ArrayList mediumCityList = null;
    static ArrayList hardCityList = null;

    /// <summary>
    /// Landmark pools, filled from the *_landmark files, with the same position scheme as the city
    /// pools.
    /// </summary>
    static ArrayList easyLandmarksList = null;
    static ArrayList mediumLandmarksList = null;
    static ArrayList hardLandmarksList = null;

    /// <summary>
    /// Flag pools, read from the *_flag files.
    /// </summary>
    static ArrayList easyFlagsList = null;
    static ArrayList mediumFlagsList = null;
    static ArrayList hardFlagsList = null;

    /// <summary>
    /// Territory pools. The spelling "teritory" is part of the file names and PlayerPrefs keys, so
    /// it must stay unchanged to match.
    /// </summary>
    static ArrayList easyTeritoryList = null;
    static ArrayList mediumTeritoryList = null;
    static ArrayList hardTeritoryList = null;

    /// <summary>
    /// Language pools, drawn when returnQuestion rolls "_language".
    /// </summary>
    static ArrayList easyLanguageList = null;
    static ArrayList mediumLanguageList = null;
    static ArrayList hardLanguageList = null;

    /// <summary>
    /// Dopuna pools have their own presence flag, arListDopuna, and their own block in Start, so
    /// they can be built from XML while the other fifteen pools are restored, or the reverse.
    /// </summary>
    static ArrayList easyDopunaList = null;
    static ArrayList mediumDopunaList = null;
    static ArrayList hardDopunaList = null;

    /// <summary>
    /// Static, so it lasts across scene loads: once Start has built the lists fresh, later Play scenes skip loading.
    /// </summary>
    public static bool firstStart = false;

    //CUVANJE LISTI PREGOVORENIH PITANJA U POSEBNE AL LISTE
    public void saveLists()
    {
        // Each block joins one pool into a '|'-separated string. For example [3, 0, 7] builds
        // "3|0|7|", and after the trailing bar is dropped "3|0|7" is stored. Start later splits
        // that string on '|' and parses each piece with int.Parse.
        string temp = string.Empty;
        // ToArray takes the pool in its current order, which the RemoveAt calls in returnQuestion
        // have reshaped, so the stored order is not sorted. All eighteen pools must be non-null
        // here, which means Start has already run in the Play scene.
        foreach (object x in easyCityList.ToArray())
        {
            temp = temp + x.ToString()+ "|";
        }
        // Drops the trailing bar. The pool must hold at least one entry: with none, temp is empty
        // and Remove(-1, 1) throws before the rest of the keys are written. returnQuestion refills
        // a pool the moment it hits zero, so a draw never leaves one empty.
        temp = temp.Remove(temp.Length - 1, 1); 
        // The PlayerPrefs key equals the field name. Start's restore branches read back exactly
        // these spellings, so renaming one side means renaming the other.
        PlayerPrefs.SetString("easyCityList", temp);

        temp = string.Empty;
        foreach (object x in mediumCityList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumCityList", temp);

        temp = string.Empty;
        foreach (object x in hardCityList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardCityList", temp);

        temp = string.Empty;
        foreach (object x in easyLandmarksList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("easyLandmarksList", temp);

        temp = string.Empty;
        foreach (object x in mediumLandmarksList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumLandmarksList", temp);

        temp = string.Empty;
        foreach (object x in hardLandmarksList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardLandmarksList", temp);

        temp = string.Empty;
        foreach (object x in easyFlagsList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("easyFlagsList", temp);

        temp = string.Empty;
        foreach (object x in mediumFlagsList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumFlagsList", temp);

        temp = string.Empty;
        foreach (object x in hardFlagsList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardFlagsList", temp);

        temp = string.Empty;
        foreach (object x in easyTeritoryList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("easyTeritoryList", temp);

        temp = string.Empty;
        foreach (object x in mediumTeritoryList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumTeritoryList", temp);

        temp = string.Empty;
        foreach (object x in hardTeritoryList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardTeritoryList", temp);

        temp = string.Empty;
        foreach (object x in easyLanguageList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("easyLanguageList", temp);

        temp = string.Empty;
        foreach (object x in mediumLanguageList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumLanguageList", temp);

        temp = string.Empty;
        foreach (object x in hardLanguageList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardLanguageList", temp);


        ///DOPUNA TEXT
        temp = string.Empty;
        // Same join as above for the three dopuna pools. Their keys sit alongside the others but
        // are restored by a separate branch in Start.
        foreach (object x in easyDopunaList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("easyDopunaList", temp);

        temp = string.Empty;
        foreach (object x in mediumDopunaList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("mediumDopunaList", temp);

        temp = string.Empty;
        foreach (object x in hardDopunaList.ToArray())
        {
            temp = temp + x.ToString() + "|";
        }
        temp = temp.Remove(temp.Length - 1, 1);
        PlayerPrefs.SetString("hardDopunaList", temp);

        ///DOPUNA TEXT
        PlayerPrefs.SetInt("arList", 1);
        // Start checks arList, set just above, and arListDopuna, set below, only with HasKey, so
        // their presence alone switches Start to the restore path. Save runs after each write, so
        // the flags and all eighteen strings are pushed to storage.
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("arListDopuna", 1);
        PlayerPrefs.Save();
    }

    //UCITAVANJE PITANJA PRI START-U
    void Start()
    {
        // Loading happens only in the scene named Play, and only while firstStart is false.
        // Entering any other scene leaves the static pools as they were.
        if (Application.loadedLevelName == "Play" && firstStart == false)
        {
            //DOPUNA_TEXT
            if (!PlayerPrefs.HasKey("arListDopuna")) {
                // "_en2" uses the same XML folder as "_en", so both give paths such as
                // XMLs/geoquiz_en/geoquiz_easy_dopuna. Any other value is used as the folder
                // suffix unchanged.
                string savedJezik = JeziciAnimacije.izabraniJezik;
                if (savedJezik == "_en2")
                    savedJezik = "_en";

                //EASY_DOPUNA LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_dopuna");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                // The pool gets one entry per child of FirstChild, positions 0 to count-1: a file
                // with 40 question nodes gives [0, 1, ..., 39]. FirstChild must be the root
                // element, so a leading XML declaration or comment node would make it count the
                // wrong node.
                int count = xmlDoc.FirstChild.ChildNodes.Count;
                easyDopunaList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyDopunaList.Add(i);
                }
                //MEDIUM_DOPUNA LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_dopuna");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumDopunaList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumDopunaList.Add(i);
                }

                //HARD_DOPUNA LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_dopuna");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardDopunaList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardDopunaList.Add(i);
                }

            }
            else
            { //IMA LIST AL JE PROLAZIO KROZ AKTIVITE (CITA IZ PLAYERPREFSA)
                // Restore path: the saved string, such as "3|0|7", is split on '|' and each piece
                // is parsed back into an int. The key must hold a string written by saveLists,
                // because an empty string splits into one empty piece that int.Parse rejects.
                easyDopunaList = new ArrayList();
                string temp2 = PlayerPrefs.GetString("easyDopunaList");
                string[] tempStr = temp2.Split('|');
                foreach (string x in tempStr)
                {
                    easyDopunaList.Add(int.Parse(x));
                }

                mediumDopunaList = new ArrayList();
                temp2 = PlayerPrefs.GetString("mediumDopunaList");
                tempStr = temp2.Split('|');
                foreach (string x in tempStr)
                {
                    mediumDopunaList.Add(int.Parse(x));
                }

                // The hard pool is restored last. This branch leaves firstStart alone; only the
                // arList check below can set it.
                hardDopunaList = new ArrayList();
                temp2 = PlayerPrefs.GetString("hardDopunaList");
                tempStr = temp2.Split('|');
                foreach (string x in tempStr)
                {
                    hardDopunaList.Add(int.Parse(x));
                }
            }
            // The other fifteen pools depend on arList, which saveLists sets together with
            // arListDopuna. A run without saved pools takes both fresh-build branches.
            if (!PlayerPrefs.HasKey("arList"))
            {
                // Set only on this fresh-build path. When the pools are restored from PlayerPrefs
                // instead, firstStart stays false, so the next Play scene runs this loading again
                // and replaces the pools with the saved strings.
                firstStart = true;
                //prva konstrukcija listi
                //CITAM ZA VRSTE PITANJA SVE ID-JEVE PITANJA
                string savedJezik = JeziciAnimacije.izabraniJezik;
                if (savedJezik=="_en2")
                    savedJezik = "_en";
                //EASY_CITY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_city");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                // The count comes from the root's children in the easy city file, so the pool size
                // follows the file and not a fixed number.
                int count = xmlDoc.FirstChild.ChildNodes.Count;
                easyCityList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyCityList.Add(i);
                }

                //MEDIUM_CITY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_city");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumCityList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumCityList.Add(i);
                }

                //HARD_CITY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_city");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardCityList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardCityList.Add(i);
                }
                //EASY_LANDMARK LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_landmark");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                easyLandmarksList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyLandmarksList.Add(i);
                }

                //MEDIUM_LANDMARK LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_landmark");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumLandmarksList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumLandmarksList.Add(i);
                }

                //HARD_LANDMARK LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_landmark");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardLandmarksList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardLandmarksList.Add(i);
                }

                //EASY_LANGUAGE LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_language");
                // The language pools are built in this order: easy, medium, hard. Nothing later
                // depends on the order.
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                easyLanguageList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyLanguageList.Add(i);
                }

                //MEDIUM_LANGUAGE LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_language");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumLanguageList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumLanguageList.Add(i);
                }

                //HARD_LANGUAGE LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_language");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardLanguageList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardLanguageList.Add(i);
                }

                //EASY_FLAG LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_flag");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                easyFlagsList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyFlagsList.Add(i);
                }

                //MEDIUM_FLAG LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_flag");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumFlagsList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumFlagsList.Add(i);
                }

                //HARD_FLAG LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_flag");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardFlagsList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardFlagsList.Add(i);
                }

                //EASY_TERITORY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_teritory");
                // The territory pools come last in the fresh build. After this block every pool in
                // this group holds its full range.
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                easyTeritoryList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    easyTeritoryList.Add(i);
                }

                //MEDIUM_TERITORY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_teritory");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                mediumTeritoryList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    mediumTeritoryList.Add(i);
                }

                //HARD_TERITORY LIST
                aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_teritory");
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(aset.ToString());
                count = xmlDoc.FirstChild.ChildNodes.Count;
                hardTeritoryList = new ArrayList();
                for (int i = 0; i < count; i++)
                {
                    hardTeritoryList.Add(i);
                }
            }
            else
            { //IMA LIST AL JE PROLAZIO KROZ AKTIVITE (CITA IZ PLAYERPREFSA)

                // Restores the fifteen non-dopuna pools from the strings saveLists stored under
                // their own field names. Each string must come from saveLists, or int.Parse fails
                // on the first bad piece.
                easyCityList = new ArrayList();
                string temp = PlayerPrefs.GetString("easyCityList");
                string[] tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    easyCityList.Add(int.Parse(x));
                }

                mediumCityList = new ArrayList();
                temp = PlayerPrefs.GetString("mediumCityList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    mediumCityList.Add(int.Parse(x));
                }

                hardCityList = new ArrayList();
                temp = PlayerPrefs.GetString("hardCityList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    hardCityList.Add(int.Parse(x));
                }

                easyLandmarksList = new ArrayList();
                temp = PlayerPrefs.GetString("easyLandmarksList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    easyLandmarksList.Add(int.Parse(x));
                }

                mediumLandmarksList = new ArrayList();
                temp = PlayerPrefs.GetString("mediumLandmarksList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    mediumLandmarksList.Add(int.Parse(x));
                }

                hardLandmarksList = new ArrayList();
                temp = PlayerPrefs.GetString("hardLandmarksList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    hardLandmarksList.Add(int.Parse(x));
                }

                easyFlagsList = new ArrayList();
                temp = PlayerPrefs.GetString("easyFlagsList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    easyFlagsList.Add(int.Parse(x));
                }

                mediumFlagsList = new ArrayList();
                temp = PlayerPrefs.GetString("mediumFlagsList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    mediumFlagsList.Add(int.Parse(x));
                }

                hardFlagsList = new ArrayList();
                temp = PlayerPrefs.GetString("hardFlagsList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    hardFlagsList.Add(int.Parse(x));
                }
                // The territory and language pools are restored the same way. Their blocks are
                // independent, so their order makes no difference.
                easyTeritoryList = new ArrayList();
                temp = PlayerPrefs.GetString("easyTeritoryList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    easyTeritoryList.Add(int.Parse(x));
                }

                mediumTeritoryList = new ArrayList();
                temp = PlayerPrefs.GetString("mediumTeritoryList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    mediumTeritoryList.Add(int.Parse(x));
                }

                hardTeritoryList = new ArrayList();
                temp = PlayerPrefs.GetString("hardTeritoryList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    hardTeritoryList.Add(int.Parse(x));
                }

                easyLanguageList = new ArrayList();
                temp = PlayerPrefs.GetString("easyLanguageList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    easyLanguageList.Add(int.Parse(x));
                }

                mediumLanguageList = new ArrayList();
                temp = PlayerPrefs.GetString("mediumLanguageList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    mediumLanguageList.Add(int.Parse(x));
                }


                // Last restore block. Once it ends, every pool in this group holds exactly the
                // positions still unasked when saveLists last ran.
                hardLanguageList = new ArrayList();
                temp = PlayerPrefs.GetString("hardLanguageList");
                tempStr = temp.Split('|');
                foreach (string x in tempStr)
                {
                    hardLanguageList.Add(int.Parse(x));
                }
            }
        }
    }

    //DOPUNA_TEXT
    void popeasyDopunaList()
    {
        // Refills the easy dopuna pool with every position of its file, so all of its questions
        // become available again. returnQuestion calls this right after drawing the pool's last
        // entry. The language is read at call time, so a language changed since Start applies to
        // the refill.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";

        //EASY_DOPUNA LIST
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_dopuna");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyDopunaList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyDopunaList.Add(i);
        }
    }
    /// <summary>
    /// Medium counterpart of popeasyDopunaList. It replaces mediumDopunaList with a new list rather
    /// than adding to the old one.
    /// </summary>
    void popmediumDopunaList()
    {
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";

        //MEDIUM_DOPUNA LIST
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_dopuna");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumDopunaList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumDopunaList.Add(i);
        }
    }
    /// <summary>
    /// Hard dopuna refill. Like every pop method it also overwrites aset, which returnQuestion has
    /// already parsed before it calls this.
    /// </summary>
    void pophardDopunaList()
    {
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";

        //HARD_DOPUNA LIST
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_dopuna");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardDopunaList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardDopunaList.Add(i);
        }
    }

    //EASY_CITY LIST
    void popeasyCityList()
    {
        // Refills easyCityList with positions 0 to count-1 of the easy city file for the current
        // language. returnQuestion calls it when that pool runs empty.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";

        //EASY_CITY LIST
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_city");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyCityList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyCityList.Add(i);                
        }
    }
    //MEDIUM_CITY LIST
    void popmediumCityList()
    {
        // Medium city refill. The new pool size follows the node count of the file in the current
        // language folder.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";

        //MEDIUM_CITY LIST
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_city");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumCityList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumCityList.Add(i);
        }
    }
    //HARD_CITY LIST
    void pophardCityList()
    {
        // Hard city refill, using the same steps as the other pop methods.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_city");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardCityList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardCityList.Add(i);
        }
    }
    //EASY_LANDMARK LIST
    void popeasyLandmarksList()
    {
        // Rebuilds easyLandmarksList from geoquiz_easy_landmark, making every easy landmark
        // question drawable again.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_landmark");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyLandmarksList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyLandmarksList.Add(i);
        }
    }
    //MEDIUM_LANDMARK LIST
    void popmediumLandmarksList()
    {
        // Medium landmark refill. It runs only after the last entry of mediumLandmarksList has
        // been removed.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_landmark");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumLandmarksList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumLandmarksList.Add(i);
        }
    }
    //HARD_LANDMARK LIST
    void pophardLandmarksList()
    {
        // Hard landmark refill, which resets the pool to the file's full range.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_landmark");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardLandmarksList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardLandmarksList.Add(i);
        }
    }
    //EASY_LANGUAGE LIST
    void popeasyLanguageList()
    {
        // Easy language refill. returnQuestion calls it when easyLanguageList reaches zero
        // entries.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_language");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyLanguageList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyLanguageList.Add(i);
        }
    }
    //MEDIUM_LANGUAGE LIST
    void popmediumLanguageList()
    {
        // Medium language refill, with the same folder mapping where "_en2" reads the "_en" files.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_language");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumLanguageList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumLanguageList.Add(i);
        }
    }

    void pophardLanguageList()
    {
        // Hard language refill. After it runs the pool again holds one entry per root child of the
        // hard language file.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_language");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardLanguageList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardLanguageList.Add(i);
        }
    }

    void popeasyFlagsList()
    { //EASY_FLAG LIST
        // Easy flag refill. The file name uses "_flag" while the field says "Flags".
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_flag");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyFlagsList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyFlagsList.Add(i);
        }
    }

    void popmediumFlagsList() { 
        // Medium flag refill, replacing mediumFlagsList with the complete range.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_flag");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumFlagsList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumFlagsList.Add(i);
        }
    }

    void pophardFlagsList() { 
        // Hard flag refill, run by returnQuestion when hardFlagsList empties.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_flag");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardFlagsList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardFlagsList.Add(i);
        }
    }

    void popeasyTeritoryList() {
        // Easy territory refill. "teritory" matches the XML file name.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_easy_teritory");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        easyTeritoryList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            easyTeritoryList.Add(i);
        }
    }

    void popmediumTeritoryList() { 
        // Medium territory refill, with positions 0 to count-1 of the medium territory file.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_medium_teritory");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        mediumTeritoryList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            mediumTeritoryList.Add(i);
        }
    }

    void pophardTeritoryList()
    { //HARD_TERITORY LIST
        // Hard territory refill, the last of the pop methods. It works the same way as the others.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_hard_teritory");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int count = xmlDoc.FirstChild.ChildNodes.Count;
        hardTeritoryList = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            hardTeritoryList.Add(i);
        }
    }

    /// <summary>
    /// Returns 36 UI strings read by position from the "Tekst za Geografiju" file in the current
    /// language folder. The root element needs at least 43 children, because index 42 is read
    /// directly below.
    /// </summary>
    public string[] retunrMenuTexts(){  
        string savedJezik = JeziciAnimacije.izabraniJezik;
        string[] texts = new string [36];//prvi 32 su za Main_menu_Actvity a 4 za SettingsEgsameActivity, game_district, game_show_map
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/Tekst za Geografiju");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        // The loop runs i from 0 to 34, copying root children 4..38 into texts[0..34]. Slots 32,
        // 33 and 34 are then overwritten below, so in the end only children 4..35 remain from the
        // loop.
        for (int i = 0; i < texts.Length - 1; i++)
        {
            texts[i]=xmlDoc.FirstChild.ChildNodes[4 + i].InnerText;
        }
        // texts[32] is the third-from-last child. With 50 children, for example, that is child 47.
        texts[32]= xmlDoc.FirstChild.ChildNodes[xmlDoc.FirstChild.ChildNodes.Count - 3].InnerText;
        // texts[33] is child 42 by fixed position, so adding or removing an entry before it
        // changes which string shows up here.
        texts[33] = xmlDoc.FirstChild.ChildNodes[42].InnerText;
        texts[34] = xmlDoc.FirstChild.ChildNodes[xmlDoc.FirstChild.ChildNodes.Count - 2].InnerText;
        // texts[35] is the root's last child. Together with the lines above, the last three
        // entries of the file become texts[32], texts[34] and texts[35].
        texts[35] = xmlDoc.FirstChild.LastChild.InnerText;
        return texts;
    }

    /// <summary>
    /// Returns 28 game-screen strings from the same text file, read by position with a gap in the
    /// middle.
    /// </summary>
    public string[] retunrGameTexts(){  
        string savedJezik = JeziciAnimacije.izabraniJezik;
        string[] texts = new string[28];
        if (savedJezik == "_en2")
            savedJezik = "_en";
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/Tekst za Geografiju");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        int startPoint = 0;
        for (int i = 0; i < texts.Length; i++)
        {
            // From i = 16 on, 20 is added to the index, so texts[0..15] come from children 0..15
            // and texts[16..27] from children 36..47. Children 16..35 are skipped, and the file
            // needs at least 48 children.
            if (i == 16)
                startPoint = 20;
            // For example i = 16 reads child 36 and i = 27 reads child 47.
            texts[i] = xmlDoc.FirstChild.ChildNodes[i + startPoint].InnerText;

        }
        
        return texts;
    }

    /// <summary>
    /// Picks three different names at random from XMLs/NameList. That file sits outside the
    /// language folders, so every language gets the same names.
    /// </summary>
    public string[] retunr3Names()
    {
        string[] names = new string[3]; int brojac;
        aset = (TextAsset)Resources.Load("XMLs/NameList");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        brojac = xmlDoc.FirstChild.ChildNodes.Count;
        XmlNode root = xmlDoc.FirstChild;
        // The upper bound brojac is exclusive, so indices run from 0 to brojac-1. The list needs
        // at least three children, or the redraw loops below cannot finish.
        int i = Random.Range(0, brojac);
        names[0] = root.ChildNodes[i].InnerText;
        int j = Random.Range(0, brojac);//dok se ne razlikuju 1.i i 2.j
        // Draws again until j differs from i. With only one child the loop would never end.
        while (i == j)
        {
            j = Random.Range(0, brojac);
        }
        names[1] = root.ChildNodes[j].InnerText;
        int k = Random.Range(0, brojac);//dok se ne razlikuju  1.i i 3.k  2.j i 3.k
        // k must differ from both earlier picks. With 10 names, each draw here succeeds with
        // probability 8/10.
        while (i == k || j == k)
        {
            k = Random.Range(0, brojac);
        }
        names[2] = root.ChildNodes[k].InnerText;
        return names;
    }

    /// <summary>
    /// Same scheme as retunr3Names, with five distinct names. NameList needs at least five children
    /// for the loops to finish.
    /// </summary>
    public string[] retunrNamesTexts()
    {
        // names is filled in order 0..4, and each slot uses a new index distinct from the earlier
        // ones.
        string[] names = new string[5]; int brojac;
        aset = (TextAsset)Resources.Load("XMLs/NameList");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        brojac = xmlDoc.FirstChild.ChildNodes.Count;
        XmlNode root = xmlDoc.FirstChild;

        // First pick: any child from 0 to brojac-1.
        int i = Random.Range(0, brojac);
        names[0] = root.ChildNodes[i].InnerText;

        int j = Random.Range(0, brojac);//dok se ne razlikuju 1.i i 2.j
        while (i == j)
        {
            j = Random.Range(0, brojac);
        }
        names[1] = root.ChildNodes[j].InnerText;

        int k = Random.Range(0, brojac);//dok se ne razlikuju  1.i i 3.k  2.j i 3.k
        while (i == k || j == k)
        {
            k = Random.Range(0, brojac);
        }
        names[2] = root.ChildNodes[k].InnerText;

        int g = Random.Range(0, brojac);//dok se ne razlikuju  1.i,2 i 4.g  2.j,3 i 4.g  3.k,1 i 4.g
        // g must differ from i, j and k. With exactly five names, this draw has only two indices
        // left to land on.
        while (i == g || j == g || k == g)
        {
            g = Random.Range(0, brojac);
        }
        names[3] = root.ChildNodes[g].InnerText;

        int v = Random.Range(0, brojac);//dok se ne razlikuju  1.i,2 i 4.g  2.j,3 i 4.g  3.k,1 i 4.g
        // The fifth pick must avoid all four earlier indices. With exactly five names only one
        // index remains, so each try succeeds with probability 1/5.
        while (i == v || j == v || k == v || g == v)
        {
            v = Random.Range(0, brojac);
        }
        names[4] = root.ChildNodes[v].InnerText;

        return names;
    }

    //index pitanja se vec generise
    //uzmi pitanje(prati istoriju pitanja i vodi racuna da se ne ponavljaju):
    //na odredjenoj tehzini i random tipu  + pazi da se ne ponove isti tipovi i pitanja

    //prvo prati koje tipove sacuvanih pitanja da se ne ponove (petlja ukoliko se ponovi isti tip bira opet)
    //biranje pitanja iz pregovorenih pitanja isto da se ne ponavljaju samo po id, nego i po samom pitanju


    //returns[0] elementa tipPitanja("_city","_language", "_landmark", "_flag", "_territory"
    //returns[1] elementa samo pitanje
    //returns[2-6] elementi za ukupno 5 odgovora
    public string[] returnQuestion(int tezina)
    {
        // Uses the same language folder mapping as the loaders, read fresh on each call.
        string savedJezik = JeziciAnimacije.izabraniJezik;
        if (savedJezik == "_en2")
            savedJezik = "_en";
        string difficultyName = string.Empty;
        // tezina 1 means easy and 2 means medium. Every other value, 0 or 5 included, falls
        // through to hard.
        if (tezina == 1)
        {
            difficultyName = "easy";
        }
        else if (tezina == 2)
        {
            difficultyName = "medium";
        }
        else
        {
            difficultyName = "hard";
        }

        //racunanje koje ce se pitanje sledece selektovati i enough - da ne bi pitanja bila skroz ista i drugi uslovi
        string str_txtTipPitanja = string.Empty;
        // The loop repeats only when the rolled type would be the third of the same type in a row.
        do
        {
            // x runs from 0 to 99. Five types take 16 values each, and landmark takes the last 20
            // (80..99). So each type comes up 16% of the time, landmark 20%, before the run limit
            // is applied.
            int x = Random.Range(0, 100);
            // Example: x = 40 fails x < 16 and x < 32, passes x < 48, and gives "_teritory".
            if (x < 16)
            {
                str_txtTipPitanja = "_language";
            }
            else if (x < 32)
            {
                str_txtTipPitanja = "_city";
            }
            else if (x < 48)
            {
                str_txtTipPitanja = "_teritory";
            }
            else if (x < 64)
            {
                str_txtTipPitanja = "_flag";
            }
            else if (x < 80)
            {
                str_txtTipPitanja = "_dopuna";
            }
            else
            {
                str_txtTipPitanja = "_landmark";
            }
            //provera da se ne pojavljuju ista pitanja vise od dva puta
            if (!prethodniTipPitanja.Equals(str_txtTipPitanja))
            {
                // A new type starts a run of length 1. On the very first call prethodniTipPitanja
                // is empty, so this branch always runs.
                prethodniTipPitanja = str_txtTipPitanja;
                brojPrethodnihTipPitanja = 1;

            }
            else if (brojPrethodnihTipPitanja < 2)
            {
                // A second draw of the same type in a row is accepted, and the run becomes 2.
                brojPrethodnihTipPitanja++;
                
            }
            else
            {
                // A count of 3 means the type just drawn would be its third in a row. The do-while
                // below then draws again, and the run of two stays counted for that draw.
                brojPrethodnihTipPitanja = 3;                             
            }
        } while (brojPrethodnihTipPitanja == 3);
        //prozivod likvidan random tip pitanja izmedju city, landmark, flag, language, teritory, dopuna

        int randomId = 0; //promenjiva narednog id-ja za prolazak kroz XML
                          //biramo random id pitanja koji je uz to graniciran vec ucitanom listom id-jeva
                          //takodje razlikujemo tezine

        //obradi tezinu i random tip pitanja
        //PARSIRAJ ODGOVARAJUCE PITANJE I OSTALO DA GENERISE!
        aset = (TextAsset)Resources.Load("XMLs/geoquiz" + savedJezik + "/geoquiz_" + difficultyName + str_txtTipPitanja);
        // The path combines difficulty and type, such as geoquiz_medium_flag, and is parsed now.
        // The pop methods called below overwrite aset, but root already points into this parsed
        // document, so the question is still read from the file chosen here.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(aset.ToString());
        // root is the first child of the document, so ids from the pools are positions among its
        // children.
        XmlNode root = xmlDoc.FirstChild;
        // Each case draws from the pool for the chosen type and difficulty in three steps. It
        // picks a random index, takes that position, and removes it so it cannot be drawn again.
        // When a pool reaches zero, it is refilled at once, so the next draw finds it non-empty.
        switch (str_txtTipPitanja)
        {
            case "_language":
                {
                    
                    int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // Random.Range with int arguments leaves out the upper bound, so i is a
                        // valid index into the pool. Example: for pool [0, 4, 9], i = 1 gives
                        // randomId 4 and leaves [0, 9].
                        i = Random.Range(0, easyLanguageList.Count);
                        randomId = (int)easyLanguageList[i];
                        // Removing the entry is what keeps a question from repeating until the
                        // pool has been used up and refilled.
                        easyLanguageList.RemoveAt(i);
                        if(easyLanguageList.Count == 0)
                        {
                            popeasyLanguageList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumLanguageList.Count);
                        randomId = (int)mediumLanguageList[i];
                        mediumLanguageList.RemoveAt(i);
                        if (mediumLanguageList.Count == 0)
                        {
                            popmediumLanguageList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardLanguageList.Count);
                        randomId = (int)hardLanguageList[i];
                        hardLanguageList.RemoveAt(i);
                        if (hardLanguageList.Count == 0)
                        {
                            pophardLanguageList();
                        }
                    } 
                }
                break;
            case "_city":
                {
                      int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // The city case follows the same draw, remove and refill steps as the
                        // language case.
                        i = Random.Range(0, easyCityList.Count);
                        randomId = (int)easyCityList[i];
                        easyCityList.RemoveAt(i);
                        if (easyCityList.Count == 0)
                        {
                            popeasyCityList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumCityList.Count);
                        randomId = (int)mediumCityList[i];
                        mediumCityList.RemoveAt(i);
                        if (mediumCityList.Count == 0)
                        {
                            popmediumCityList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardCityList.Count);
                        randomId = (int)hardCityList[i];
                        hardCityList.RemoveAt(i);
                        if (hardCityList.Count == 0)
                        {
                            pophardCityList();
                        }
                    }
                    
                }
                break;
            case "_landmark":
                {
                    int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // Landmark draw. A pool restored from PlayerPrefs holds only the positions
                        // left when saveLists ran, so questions already asked stay excluded across
                        // sessions.
                        i = Random.Range(0, easyLandmarksList.Count);
                        randomId = (int)easyLandmarksList[i];
                        easyLandmarksList.RemoveAt(i);
                        if (easyLandmarksList.Count == 0)
                        {
                            popeasyLandmarksList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumLandmarksList.Count);
                        randomId = (int)mediumLandmarksList[i];
                        mediumLandmarksList.RemoveAt(i);
                        if (mediumLandmarksList.Count == 0)
                        {
                            popmediumLandmarksList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardLandmarksList.Count);
                        randomId = (int)hardLandmarksList[i];
                        hardLandmarksList.RemoveAt(i);
                        if (hardLandmarksList.Count == 0)
                        {
                            pophardLandmarksList();
                        }
                    }
                    
                }
                break;
            case "_flag":
                {
                    int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // Flag draw. The pool holds positions into the same file the path above
                        // loaded, as long as both use the same difficulty and language.
                        i = Random.Range(0, easyFlagsList.Count);
                        randomId = (int)easyFlagsList[i];
                        easyFlagsList.RemoveAt(i);
                        if (easyFlagsList.Count == 0)
                        {
                            popeasyFlagsList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumFlagsList.Count);
                        randomId = (int)mediumFlagsList[i];
                        mediumFlagsList.RemoveAt(i);
                        if (mediumFlagsList.Count == 0)
                        {
                            popmediumFlagsList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardFlagsList.Count);
                        randomId = (int)hardFlagsList[i];
                        hardFlagsList.RemoveAt(i);
                        if (hardFlagsList.Count == 0)
                        {
                            pophardFlagsList();
                        }
                    }
                }
                break;
            case "_teritory":
                {
                    int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // Territory draw, using the "_teritory" spelling that both the path and
                        // this case label share.
                        i = Random.Range(0, easyTeritoryList.Count);
                        randomId = (int)easyTeritoryList[i];
                        easyTeritoryList.RemoveAt(i);
                        if (easyTeritoryList.Count == 0)
                        {
                            popeasyTeritoryList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumTeritoryList.Count);
                        randomId = (int)mediumTeritoryList[i];
                        mediumTeritoryList.RemoveAt(i);
                        if (mediumTeritoryList.Count == 0)
                        {
                            popmediumTeritoryList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardTeritoryList.Count);
                        randomId = (int)hardTeritoryList[i];
                        hardTeritoryList.RemoveAt(i);
                        if (hardTeritoryList.Count == 0)
                        {
                            pophardTeritoryList();
                        }
                    }
                }
                break;
            case "_dopuna":
                {
                    int i;
                    if (difficultyName.Equals("easy"))
                    {
                        // Dopuna draw. These pools come from the separate arListDopuna branch of
                        // Start, but they are drawn the same way.
                        i = Random.Range(0, easyDopunaList.Count);
                        randomId = (int)easyDopunaList[i];
                        easyDopunaList.RemoveAt(i);
                        if (easyDopunaList.Count == 0)
                        {
                            popeasyDopunaList();
                        }
                    }
                    else if (difficultyName.Equals("medium"))
                    {
                        i = Random.Range(0, mediumDopunaList.Count);
                        randomId = (int)mediumDopunaList[i];
                        mediumDopunaList.RemoveAt(i);
                        if (mediumDopunaList.Count == 0)
                        {
                            popmediumDopunaList();
                        }
                    }
                    else
                    {
                        i = Random.Range(0, hardDopunaList.Count);
                        randomId = (int)hardDopunaList[i];
                        hardDopunaList.RemoveAt(i);
                        if (hardDopunaList.Count == 0)
                        {
                            pophardDopunaList();
                        }
                    }
                }
                break;                
            // The do-while above yields only the six types handled by the cases, so this branch is
            // not reached from that loop. randomId would otherwise stay 0.
            default:
                break;
        }
        // randomId is a position among root's children. The pool entry must be less than the
        // current file's node count, so a saved pool made from a longer file would point past the
        // end.
        XmlNode questionNode = root.ChildNodes[randomId];
        // Seven slots: the type string in slot 0, then six texts taken from the question node.
        string[] texts = new string[6+1];//1 za tip pitanja

        // Callers get back the exact type suffix, such as "_flag" or "_dopuna", to tell which kind
        // of question follows.
        texts[0] = str_txtTipPitanja;
        // Child 0 of the question node is not read. Children 1..6 are copied in order into
        // texts[1..6].
        texts[1] = questionNode.ChildNodes[1].InnerText;
        // Each question node needs at least seven children, because indices up to 6 are read
        // directly.
        texts[2] = questionNode.ChildNodes[2].InnerText;
        texts[3] = questionNode.ChildNodes[3].InnerText;
        texts[4] = questionNode.ChildNodes[4].InnerText;
        texts[5] = questionNode.ChildNodes[5].InnerText;
        texts[6] = questionNode.ChildNodes[6].InnerText;

        // The returned array is new on every call, so callers can keep it without it changing on
        // later draws.
        return texts;
    }

}

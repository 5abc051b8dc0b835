/*
 * Loads a table of yut divination rows from a CSV in streaming assets and switches between the
 * intro, play and result panels. On entering Result, it joins the play panel's result label texts
 * into one code and replaces each 윷 with 모. It then finds the first row whose code column matches
 * and passes the labels and that row's kor6 text to the result panel. LoadQuestionsFromCsv runs in
 * Start before the intro state, so the table is filled before any result lookup.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using UnityEngine;

namespace YutDivination
{
    /// <summary>
    /// CsvHelper matches CSV header names to these property names, so the file's headers need to be
    /// key, code, kor, kor2, kor6 and eng7.
    /// </summary>
    [Serializable]
    public class YutDivinationData
    {
        public string key { get; set; }
        public string code { get; set; }
        public string kor { get; set; }
        public string kor2 { get; set; }
        public string kor6 { get; set; }
        public string eng7 { get; set; }
    }

    public class GameManaager : MonoBehaviour
    {
        public static GameManaager instance;
        public GameObject introPanel;
        public GamePlay playPanel;
        public ResultManager resultPanel;
        public GameObject manualPanel;

        /// <summary>
        /// Filled from the CSV in Start; left as it is if the file is not found.
        /// </summary>
        public YutDivinationData[] datas;

        public enum GameState
        {
            Intro, Play, Result
        }

        private GameState state;
        void Awake()
        {
            instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
            LoadQuestionsFromCsv();
            manualPanel.gameObject.SetActive(false);
            setState(GameState.Intro);
        }
        public void setState(GameState _state)
        {
            state = _state;

            introPanel.SetActive(false);
            playPanel.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
            switch (_state)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    playPanel.gameObject.SetActive(true);
                    playPanel.StartGame();
                    break;
                case GameState.Result:
                    resultPanel.gameObject.SetActive(true);
                    string code = string.Empty;

                    // Label texts are concatenated in array order, so labels reading X, Y and Z
                    // produce the code XYZ.
                    for (int i = 0; i < playPanel.resultTexts.Length; i++) { 
                        code += playPanel.resultTexts[i].text;
                    }
                    Debug.Log(code);
                    code = code.Replace("윷","모");
                    Debug.Log(code);
                    // Takes the first row whose code equals the built string, so row order decides
                    // between duplicates.
                    YutDivinationData currentData = datas.FirstOrDefault(data => data.code == code);
                    resultPanel.SetData(playPanel.resultTexts,currentData.kor6);
                    break;
            }
        }

        public void OnManualButton()
        {
            manualPanel.gameObject.SetActive(true);
        }
        public void OnStartButton()
        {
            setState(GameState.Play);
        }
        public void OnResetButton()
        {
            setState(GameState.Intro);
        }


        public void OnResultButton()
        {
            setState(GameState.Result);
        }

        void LoadQuestionsFromCsv()
        {
            string path = Application.streamingAssetsPath + "/YutDivination/YutDivination.csv";
            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    // InvariantCulture fixes how fields are parsed regardless of the device
                    // locale.
                    CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture) { };
                    using (CsvReader csv = new CsvReader(reader, config))
                    {
                        datas = csv.GetRecords<YutDivinationData>().ToArray();
                    }
                }
            }
            else
            {
                Debug.LogWarning("CSV 파일을 찾을 수 없습니다: " + path);
            }
        }

        /// <summary>
        /// Reads setting.txt from streaming assets line by line. It skips lines containing # and
        /// empty lines, and splits each other line on | or = into trimmed, lower-case parts.
        /// </summary>
        void LoadSetting()
        {
            string settingDataFileName = "\\setting.txt";

            DirectoryInfo di = new DirectoryInfo(Application.dataPath);
            string file = Application.streamingAssetsPath + settingDataFileName;
            Debug.Log("setting file : " + file);
            if (File.Exists(file))
            {
                StreamReader sr = new StreamReader(file);
                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("#"))
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(line))
                    {
                        string[] tag = line.Split(new[] { '|', '=' });
                        for (int j = 0; j < tag.Length; j++)
                        {
                            tag[j] = tag[j].Trim().ToLower();
                        }
                    }
                }
                sr.Close();
            }
        }
    }
}

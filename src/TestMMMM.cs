/*
 * Serializes a default level-editor root with LitJson and logs its level, paragraph and round
 * contents through Debug.LogError. It then deserializes the JSON back into the typed classes.
 */
using UnityEngine;
using UnityEditor;
using System;
using LitJson;

public class TestMMMM : MonoBehaviour
{
    string strJson = string.Empty;

    public string AddJsonString(string _keyName)
    {
        char c = '"';
        // Builds a fixed JSON fragment that sets m_fCreateTime to 5 under key test4, ending in two
        // closing braces.
        return "," + c + "test4" + c + ":{" + c + "m_fCreateTime" + c + ":" + 5 + "}}";
    }
    void Start()
    {
        CreateJsonLevelEditor createObject = new CreateJsonLevelEditor();
        string createJson = JsonMapper.ToJson(createObject);
        Debug.LogError("createJson = " + createJson);
        JsonData jd = JsonMapper.ToObject(createJson);
        // jd[0] is the first property, m_lstLevel; on a fresh root it is empty, so these loops log
        // nothing.
        for (int i = 0; i < jd[0].Count; i++)
        {
            Debug.LogError("1 =" + jd[0][i]["levelId"].ToString());
            Debug.LogError("1-2 =" + jd[0][i]["m_lstParagraph"].Count);
            for (int j = 0; j < jd[0][i]["m_lstParagraph"].Count; j++)
            {
                Debug.LogError("2 =" + jd[0][i]["m_lstParagraph"][j]["m_fLimitPoint"].ToString());

                for (int k = 0; k < jd[0][i]["m_lstParagraph"][j]["m_lstRound"].Count; k++)
                {
                    Debug.LogError("3 =" + jd[0][i]["m_lstParagraph"][j]["m_lstRound"][k].ToJson());
                }
            }
        }
        CreateJsonLevelEditor cjle = JsonMapper.ToObject<CreateJsonLevelEditor>(createJson);
    }
}

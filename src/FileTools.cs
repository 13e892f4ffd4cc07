/*
 * Prepares custom achievement files from button clicks. OnClickSelect reads pipe-separated lines
 * from a text file in the folder named by the input field, and fills listData, contentPath and
 * gameDatePath. The other buttons need that state and stop with a message while listData is empty.
 * OnClickContent makes one folder per entry, copies matching downloaded files into them, deletes
 * copied jpgs and writes the text files through OnClickText. OnClickJPG copies img images and the
 * text file into the game path. Msg reports each outcome on the error text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System.Text;
using System;
/*具体步骤：
 * 1.写好steamID，描述，图片
 * 2.需要把图片放到下载文件夹，然后游戏会读取，并生成一份到应用程序目录下 
*/
public class FileTools : MonoBehaviour
{

    //默认路径
    public string defaultPath = @"E:\Mess Adventures开发相关\自定义成就\";
    //下载路径
    public string downloadPath = @"C:\Users\Alex\Downloads\Mess\";
    //游戏中读取图片的路径
    public string gamePath = @"D:\project\unity\Mess\Assets\Resources\Images\Achievement\";
    string data;

    //日期输入
    public GameObject inputDate;

    //文本路径
    public GameObject textFile;
    //错误信息
    public GameObject textError;
    //内容读取
    public GameObject textContent;

    //自定义路径
    string contentPath;
    //游戏数据路径
    string gameDatePath;


    // Use this for initialization
    void Start()
    {
        //默认关闭
        textError.GetComponent<Text>().DOFade(0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //按日期选择了目录
    public void OnClickSelect()
    {

        // Each selection starts from an empty list and an empty display, so a failed lookup leaves
        // no data for the other buttons.
        if (listData.Count > 0)
        {
            listData.Clear();
        }
        textContent.GetComponent<Text>().text = "";
       
        // An empty field stops here, after the list and the display were already cleared.
        if (inputDate.GetComponent<InputField>().text == "")
        {
            Msg("没写日期");
            return;
        }
        
        //有没有这个目录
        if (Directory.Exists(defaultPath + inputDate.GetComponent<InputField>().text))
        {
            // The text file sits directly in the chosen folder; a missing folder or file only
            // shows a message and leaves listData empty.
            if (File.Exists(defaultPath + inputDate.GetComponent<InputField>().text + "\\" + "文本.txt"))
            {

                //读取
                using (var reader = new StreamReader(defaultPath + inputDate.GetComponent<InputField>().text + "\\" + "文本.txt"))
                {
                    //创建成就文件内容
                    while (true)
                    {

                        string line = reader.ReadLine();
                        // Reading stops at the first empty line, so entries after a blank line are
                        // ignored.
                        if (line == null || line=="")
                        {
                            break;
                        }
                        // A line needs at least five '|' fields, steamID|name|title|content|index;
                        // with fewer the selection fails and keeps no entries, extra fields are dropped.
                        string[] fields = line.Split('|');
                        if (fields.Length < 5)
                        {
                            listData.Clear();
                            Msg("文本格式错误" + line);
                            return;
                        }
                        Debug.Log(string.Join("|",fields));
                        TextData data = new TextData();
                        data.steamID = fields[0];
                        data.name = fields[1];
                        data.title = fields[2];
                        data.content = fields[3];
                        data.index = fields[4];
                        listData.Add(data);
                    }
                }
                // The paths are set only after a successful read, so a failed selection keeps
                // their earlier values while listData stays empty.
                textFile.GetComponent<Text>().text = defaultPath + inputDate.GetComponent<InputField>().text + "\\" + "文本.txt";
                // Both paths end with a backslash, so later code appends folder and file names
                // directly.
                contentPath = defaultPath + inputDate.GetComponent<InputField>().text + "\\";
                gameDatePath = gamePath + inputDate.GetComponent<InputField>().text + "\\";

                //读取内容
                for (int i = 0; i < listData.Count; i++)
                {
                    // Rebuilds each entry in the same five-field order, one per line.
                    textContent.GetComponent<Text>().text += listData[i].steamID + "|" + listData[i].name + "|" + listData[i].title + "|" + listData[i].content + "|" + listData[i].index+"\n";
                }
            }
            else
            {
                Msg("没有文本文件");
            }           
        }
        else
        {
            Msg("没有这个日期目录"+ defaultPath + inputDate.GetComponent<InputField>().text);
        }
    }

    //创建文件夹和文本以及图片
    public void OnClickContent()
    {
        // Guards on data from OnClickSelect, since contentPath is only set alongside it.
        if (listData.Count < 1)
        {
            Msg("没有数据");
            return;
        }
        try
        {
            //创建目录
            for (int i = 0; i < listData.Count; i++)
            {
                // Folder names end in _steamID so files can be matched by the part after the last
                // underscore.
                string folder = contentPath + listData[i].name + "_" + listData[i].steamID;
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            //再把游戏里的截图复制到自定义文件夹
            //先打开成就截图文件夹，读所有图片
            string[] files = Directory.GetFiles(downloadPath, "*.*");
            List<string> copied = new List<string>();
            foreach (string file in files)
            {
                //获取文件名
                string fileName = Path.GetFileName(file);
                //这个文件名后面有steam id
                string[] fileParts = fileName.Split('_');
                //接着读里面所有的目录
                string[] dirs = Directory.GetDirectories(contentPath);
                foreach (string dir in dirs)
                {
                    //获取目录名字
                    string directoryName = Path.GetFileName(dir);
                    //目录的id
                    string[] dirParts = directoryName.Split('_');
                    // A file matches a folder when the text before its first underscore equals the
                    // text after the folder's last underscore: a file 123_img.jpg goes to a folder
                    // ending _123.
                    if (fileParts[0] == dirParts[dirParts.Length - 1])
                    {
                        //如果id一样
                        //把文件复制到自定义目录中，并保持和游戏一样的文件名
                        File.Copy(downloadPath + fileName, contentPath + directoryName + "\\" + fileName,true);
                        // A file copied into several matching folders is listed more than once;
                        // the deletion step only checks membership.
                        copied.Add(fileName);
                    }
                }
                //复制完后，把文件删除
            }
            //删掉下载目录jpg
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                // Deletion runs only after all copies, and only for names containing .jpg that were
                // copied into a folder; other files stay in downloadPath.
                if (fileName.Contains(".jpg") && copied.Contains(fileName))
                {
                    File.Delete(downloadPath + fileName);
                }
            }
            //创建文本文件
            OnClickText();
            Msg("创建文件夹和图片以及文本完毕");
        }
        catch (System.Exception e)
        {
            Msg("创建文件夹和图片以及文本完毕出错"+e.ToString());
        }
    }

    //复制到游戏目录
    public void OnClickJPG()
    {
        if (listData.Count < 1)
        {
            Msg("没有数据");
            return;
        }
        try
        {
            //创建目录
            if (!Directory.Exists(gameDatePath))
            {
                // gameDatePath comes from the last successful selection.
                Directory.CreateDirectory(gameDatePath);
            }
            //打开每个自定义成就目录，把里面图片都复制到游戏目录里去
            string[] dirs = Directory.GetDirectories(contentPath);
            foreach (var item in dirs)
            {
                // Only files whose names end in img.jpg are copied, under the same name, so
                // same-named images from different folders overwrite each other.
                string[] images = Directory.GetFiles(item,"*img.jpg");
                foreach (var img in images)
                {
                    //获取文件名
                    string fileName = Path.GetFileName(img);
                    File.Copy(img, gameDatePath +fileName, true);
                }
            }
            // The selected text file is copied as text_data.bytes; if it is missing, the exception
            // is reported after the images were already copied.
            File.Copy(contentPath +"文本.txt", gameDatePath + "text_data.bytes", true);
            Msg("复制到游戏目录成功");
        }
        catch (System.Exception e)
        {
            Msg("复制到游戏目录出错"+e.ToString());
        }
    }

    //创建文本
    public void OnClickText()
    {
        if (listData.Count < 1)
        {
            Msg("没有数据");
            return;
        }
        // Cleared so repeated clicks don't append titles twice.
        dicAnouncement.Clear();
        string announcement = "";
        for (int i = 0; i < listData.Count; i++)
        {
            // Entries with the same name are merged: titles A and B for one name become “A”,“B” on
            // one line.
            if (dicAnouncement.ContainsKey(listData[i].name))
            {
                dicAnouncement[listData[i].name] += "," + "“" + listData[i].title + "”";
            }
            else
            {
                dicAnouncement.Add(listData[i].name, "“" + listData[i].title + "”");
            }
        }
        foreach (var item in dicAnouncement)
        {
            announcement += item.Key + ": " + item.Value + "\n";
        }
        
        // File.Create replaces any existing file; the bytes use the platform default encoding.
        using (FileStream fs = File.Create(contentPath + "公告文本.txt"))
        {
            //开始写入
            byte[] content = Encoding.Default.GetBytes(announcement);
            foreach (byte info in content)
            {
                fs.WriteByte(info);
            }
        }
        string achievementNames = "";
        for (int i = 0; i < listData.Count; i++)
        {
            // Each entry becomes one line CUSTOM_steamID_index followed by a comma.
            achievementNames += "CUSTOM_" + listData[i].steamID +"_" + listData[i].index+",\n";
        }
        using (FileStream fs = File.Create(contentPath + "成就文本.txt"))
        {
            //开始写入
            byte[] content = Encoding.Default.GetBytes(achievementNames);
            foreach (byte info in content)
            {
                fs.WriteByte(info);
            }
        }
        Msg("文本创建成功");
    }

    private Dictionary<string, string> dicAnouncement = new Dictionary<string, string>();


    //文本内容
    private List<TextData> listData = new List<TextData>();

    //显示提示
    Sequence seq;
    void Msg(string message)
    {
        // Shows message at once, keeps it for 30 seconds, then hides it at once; a newer message ends the
        // earlier one's sequence first, so that one cannot hide it early.
        seq.Kill();
        seq = DOTween.Sequence();
        seq.Append(textError.GetComponent<Text>().DOFade(1, 0));
        // The text is set by callback, after the fade-in step.
        seq.AppendCallback(() =>
        {
            textError.GetComponent<Text>().text = message;
        });
        seq.AppendInterval(30f);
        seq.Append(textError.GetComponent<Text>().DOFade(0, 0));
    }

}

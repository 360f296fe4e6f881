/*
 * Builds file paths for level data and loads LevelInfo objects through SerializeHelper, either
 * from a per-device folder for levels saved by the editor or from a relative path for shipped
 * levels. ExportLevels copies level files from a Levels folder beside the project's Assets folder
 * into streamingAssets/level/, which matches the "level/level_N.bin" layout that
 * GetLevelRuntimePath produces.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using Ixberex;
    using System.IO;

    public class LevelInfoHelper
    {
        /// <summary>
        /// 是否加密存取关卡
        /// </summary>
        public const bool ENCRY = false;

        static string m_PersistentDataPath4Recorder;
        /// <summary>
        ///　获取关卡数据缓存的路径
        /// </summary>
        static string persistentDataPath4Recorder
        {
            get
            {
                // The path is built once and cached, and the folder is created on first access, so
                // later uses of the path can assume the folder exists.
                if (m_PersistentDataPath4Recorder==null)
                {
                    m_PersistentDataPath4Recorder = FilePath.persistentDataPath + "/" + "level" + "/";

                    if (!Directory.Exists(m_PersistentDataPath4Recorder))
                    {
                        Directory.CreateDirectory(m_PersistentDataPath4Recorder);
                    }
                }
                return m_PersistentDataPath4Recorder;
            }
        }

        /// <summary>
        /// 获取某个关卡数据存储的路径
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public static string GetEditorLevelInfoSavePath(int levelID)
        {
            // Level 3 gives "level_3.bin" inside the cached folder, ending in
            // ".../level/level_3.bin".
            string fileName = string.Format("level_{0}.bin", levelID);
            return string.Format("{0}{1}", persistentDataPath4Recorder, fileName);
        }

        /// <summary>
        /// 加载编辑器的关卡数据
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public static LevelInfo LoadEditorLevelInfo(int levelID)
        {
            // Files named .bin are read as JSON through SerializeHelper.
            return SerializeHelper.DeserializeJson<LevelInfo>(GetEditorLevelInfoSavePath(levelID), LevelInfoHelper.ENCRY);
        }

        /// <summary>
        /// 加载StreamingAssets中的关卡数据
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public static LevelInfo LoadRuntimeLevelInfo(int levelID)
        {
            return SerializeHelper.DeserializeJsonRelativePath<LevelInfo>(GetLevelRuntimePath(levelID), LevelInfoHelper.ENCRY);
            
        }

        /// <summary>
        /// 获得关卡在运行时配置的相对路径
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public static string GetLevelRuntimePath(int levelID)
        {
            string fileName = string.Format("level_{0}.bin", levelID);
            // Only a relative path is built here; SerializeHelper's relative-path method decides
            // the base folder.
            return string.Format("level/{0}", fileName);
        }

        /// <summary>
        /// 将export文件夹中的所有文件导入streamingAssets目录下
        /// </summary>
        public static void ExportLevels()
        {
            string exportPath = Application.dataPath + "/../Levels";
            string exportRuntimePath = Application.streamingAssetsPath + "/" + "level" + "/";

            DirectoryInfo runtimePathInfo = new DirectoryInfo(exportRuntimePath);
            // The whole destination folder is deleted and recreated, so levels no longer in Levels
            // disappear and CopyTo never meets an existing file.
            if (runtimePathInfo.Exists)
            {
                runtimePathInfo.Delete(true);
            }
            runtimePathInfo.Create();

            DirectoryInfo directoryInfo = new DirectoryInfo(exportPath);
            // GetFiles lists only top-level files, so subfolders of Levels are not copied, and the
            // Levels folder must exist or GetFiles throws DirectoryNotFoundException.
            var files = directoryInfo.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                files[i].CopyTo(string.Format("{0}{1}", exportRuntimePath, files[i].Name));
            }
            Log.i("Success Export Level Data");
        }
    }
}

/*
 * Serializable holder of alarm settings: sound file names with their enable flags, and flags for
 * message boxes, top-most windows, opening orders and small icons.
 */
using System;

namespace Robot
{
    /// <summary>
    /// 使用者設定 (警示音效與提示方式)，以 BinaryFormatter 存於 Data\UserSetup.bin
    /// </summary>
    [Serializable]
    public class UserInformation
    {
        /// <summary>
        /// BinaryFormatter writes these public fields by name, so renaming or retyping one stops
        /// earlier saved files from loading.
        /// </summary>
        public string AlarmAudioFileName;
        public string AlarmAudio_Execution_Buy_FileName;
        public string AlarmAudio_NewOrder_Buy_FileName;
        public string AlarmAudio_SendOrder_FileName;
        public bool EnableAlarmAudio;
        public bool EnableAlarmAudio_Execution;
        public bool EnableAlarmAudio_NewOrder;
        public bool EnableAlarmAudio_SendOrder;
        public bool EnableAlarmAutoOpenOrder;
        public bool EnableAlarmMessageBox;
        public bool EnableAlarmMultiOrderBar;
        public bool EnableAlarmTopForm;
        public bool EnableSmallIcon;
    }
}

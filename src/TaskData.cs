/// <summary>
/// Holds one task's display data. The constructor wraps the name and detail text into lines that
/// fit PanelWindow.panelWidth minus 20. It keeps the sub-names, counts and content info as given,
/// and leaves max at zero.
/// </summary>
public class TaskData {
        public int index;
        public int max;
        public short[] counts;
        public short taskId;
        public string[] names;
        public string[] details;
        public string[] subNames;
        public string[] contentInfo;
        public short count;

        public TaskData(short taskId, sbyte index, string name, string detail, string[] subName, short[] count, short count2,
            string[] conInfo)
        {
            this.taskId = taskId;
            this.index = index;
            this.names = ColorCodes.ab.WrapText(name, PanelWindow.panelWidth - 20);
            this.details = ColorCodes.af.WrapText(detail, PanelWindow.panelWidth - 20);
            this.subNames = subName;
            this.counts = count;
            this.count = count2;
            this.contentInfo = conInfo;
        }
    }

/// <summary>
/// Holds a task's progress and description. The constructor stores progress in count and its limit
/// in maxCount, and widens the sbyte id, kill id and map id to int; StateNone and StateActive name
/// the values 0 and 1.
/// </summary>
public class TaskInfo {
        public const sbyte StateNone = 0;

        public const sbyte StateActive = 1;

        public int taskId;

        public int count;

        public short maxCount;

        public string name;

        public string description;

        public int killId;

        public int mapId;

        public TaskInfo(sbyte id, short progress, short maxProgress, string name, string desc, sbyte killId, sbyte mapId)
        {
            this.count = progress;
            this.maxCount = maxProgress;
            this.taskId = id;
            this.name = name;
            this.description = desc;
            this.killId = killId;
            this.mapId = mapId;
        }
    }

/// <summary>
/// Plain data holder pairing a task id with its name and sub-names.
/// </summary>
public class TaskBrief {
        public short taskId;

        public string name;

        public string[] subNames;
    }

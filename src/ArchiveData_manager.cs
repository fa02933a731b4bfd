using UnityEngine;

public class ArchiveData_manager : SigleManger_Mono<ArchiveData_manager>
{
    public AchiveData Data;
    Archidata_system achi_system;

    public string Fill_name = "AchiveData";

    // Start is called before the first frame update
    void Start()
    {

        // Kept across scene loads.
        DontDestroyOnLoad(this);
        // Data takes the saved progress; the defaults only when no save loads.
        Data = Archidata_system.Load<AchiveData>(Fill_name);
        if (Data == null)
        {
            //还没有对当前数据类初始化赋值，赋值系统默认值
            Data = new AchiveData();

            //对当前存储进行存储
            Archidata_system.Save(Fill_name, Data);
            Debug.Log("生成新存档");
        }
        Debug.Log("成功读取存档");

        // Tells listeners to refresh value text once the save is ready.
        SigleManger<EventManager>.instatnce.InvokEvent("update_Value_text");
    }

    public AchiveData Load_Data()
    {
        // Copies the loaded object, so callers can change the result without touching the file.
        return new AchiveData(Archidata_system.Load<AchiveData>(Fill_name));
    }

    public void Save_Data(AchiveData data)
    {
        Archidata_system.Save(Fill_name, data);

    }
}

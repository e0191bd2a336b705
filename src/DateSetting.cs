using UnityEngine;

public static class DateSetting
{
    public static void SetEulerAnglesY(Transform tran, float y)
    {
        Vector3 angles = tran.eulerAngles;
        angles.y = y;
        tran.eulerAngles = angles;
    }

    public static void SetPositionY(Transform tran, float y)
    {
        Vector3 position = tran.position;
        position.y = y;
        tran.position = position;
    }
}

/// <summary>
/// Copies a PayJsonType row's hint text or close-button sprite name from PayJsonData onto the given
/// text mesh or sprite.
/// </summary>
public static class PayJsonDataHelperMethod
{
    public static void SetHintText(PayJsonType type, EasyFontTextMesh text)
    {
        text.text = PayJsonData.Instance.GetHintText(type);
    }

    public static void SetCloseBtnSprite(PayJsonType type, tk2dSprite sprite)
    {
        sprite.SetSprite(PayJsonData.Instance.GetCloseBtnSprite(type));
    }
}

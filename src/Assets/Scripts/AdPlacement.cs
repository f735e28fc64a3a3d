public static class AdPlacement
{
    // Видео за монеты в магазине покупок: награда вызывает PurchaseProcess.ADS_CallBack
    public const int LoseVideo = 4;
}

// Stand-in for the AppMetrica SDK: the configuration type that the scripts name.
public class YandexAppMetricaConfig
{
}

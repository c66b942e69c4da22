/*
 * Delegate type for callbacks that receive a YandexAppMetricaConfig and return nothing.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000004")]
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

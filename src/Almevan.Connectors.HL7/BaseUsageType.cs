/*
 * Names usage codes as one flat enum, mixing short codes with spelled-out names.
 */
namespace Almevan.Connectors.HL7 
{
    public enum BaseUsageType {
        R, RE, O, C, CE, X, W, B, Conditional, ConditionalOptional, ConditionalRequired, N, NotSupported, Optional, Required, RequiredButEmpty, Supported, WillNotBeValued
    }
}

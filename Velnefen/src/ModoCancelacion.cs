/*
 * Two plain enums whose members take default values counting up from zero.
 */
namespace Velnefen
{
    public enum  ModoCancelacion { HIPOTESIS, CANCELACION }
    public enum  ModoControlArbol { NORMAL, REDUCIDO, LEMA,PRINCIPAL }
}

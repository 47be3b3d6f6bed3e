/*
 * Enumerations for location scale, crop type and sampling mode, shared across callers.
 */
namespace Utilitarios;

public class Util
{
    public enum EscalaLocal { Municipio, Microrregiao, Mesorregiao, Estado, Regiao }

    public enum TipoCultura { Temporaria, Permanente }

    public enum Amostragem { Media, Soma, Minimo, Maximo }
}

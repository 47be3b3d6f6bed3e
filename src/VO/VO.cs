/*
 * Empty classes named after each data area, with no members of their own.
 */
namespace VO;

public class CulturaAgricolaVO { }

public class EstacaoVO { }

public class IndiceVulnerabilidadeSocialVO { }

public class LocalVO { }

public class ManejoVO { }

public class ProducaoAgriculturaVO { }

public class ProducaoPecuariaVO { }

public class TempoVO { }

CREATE TABLE local (geocodigo_municipio integer PRIMARY KEY, nome_municipio text, geocodigo_microrregiao integer, nome_microrregiao text,
    geocodigo_mesorregiao integer, nome_mesorregiao text, geocodigo_estado integer, nome_estado text, geocodigo_regiao integer, nome_regiao text,
    area numeric);
CREATE TABLE cultura_agricola (id_cultura uuid PRIMARY KEY, nome text, tipo_cultura integer);
CREATE TABLE producao_agricultura (geocodigo_municipio integer, ano integer, id_cultura uuid, producao numeric, valor_producao numeric,
    area_plantada numeric, area_colhida numeric, area_perdida numeric);
CREATE TABLE producao_pecuaria (geocodigo_municipio integer, ano integer, producao numeric, taxa_lotacao numeric);
CREATE TABLE manejo (geocodigo_municipio integer, ano integer, area_desmatada numeric, area_antropizada numeric, area_floresta numeric,
    area_hidrografia numeric);
CREATE TABLE indice_vulnerabilidade_social (geocodigo_municipio integer, ano integer, ivs numeric, ivs_trabalho_renda numeric,
    ivs_capital_humano numeric, ivs_infraestrutura_urbana numeric);
CREATE TABLE estacao (id_estacao uuid PRIMARY KEY, nome text, altitude numeric, geocodigo_municipio integer, tipo_solo text);
CREATE TABLE clima (id_estacao uuid, mes integer, temperatura numeric, precipitacao numeric, etp numeric, arm numeric, etr numeric, alt numeric,
    def numeric, exc numeric);
